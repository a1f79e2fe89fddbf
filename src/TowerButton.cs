using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Highlights its aura while its tower type is the selected one.
/// </summary>
public class TowerButton : MonoBehaviour
{
    public Game.TypeTower type_tower;
    public GameObject aura;
    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update ()
    {
        // The aura is optional; without it the button still selects.
        if (aura)
        {
            aura.SetActive(Game.current_tower == type_tower);
        }
    }

    public void Click()
    {
        Game.current_tower = type_tower;
    }

}
