/*
 * Shows each frame whether this research level is done, next available or locked for the currently
 * selected tower, by comparing its level with the level stored under the tower's research key. A
 * click writes this button's level, research type and cost into Game's static fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReserchButton : MonoBehaviour
{
    public Game.TypeReserch type_reserch;
    public int level;
    public int cost;
    public string key;
    private int current_reserch_level;
    public Image aura;
    private Color auraColor;
    public Image lockImage;
    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update () {
        key = Game.currentTowerKey + Game.reserch_key[type_reserch];
        current_reserch_level = Game.GetCurrentLvlFromResearchKey(key);
        // The three checks are exclusive. Example: with current level 2, levels 1 and 2 are green
        // and unlocked, level 3 is yellow and unlocked, and level 4 or higher is red with the lock
        // shown.
        if (level <= current_reserch_level)
        {
            auraColor = Color.green;
            lockImage.gameObject.SetActive(false);
        }
        if (level == current_reserch_level + 1)
        {
            auraColor = Color.yellow;
            lockImage.gameObject.SetActive(false);
        }
        if (level > current_reserch_level + 1)
        {
            auraColor = Color.red;
            lockImage.gameObject.SetActive(true);
        }
        aura.color = auraColor;
    }

    public void ButtonClick()
    {
        Game.button_reserch_level = level;
        Game.current_reserch = type_reserch;
        Game.reserch_cost = cost;
    }
}
