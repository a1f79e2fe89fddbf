/*
 * Cycles a button's normal colour through seven fixed colours, advancing one step every
 * selectColorTime seconds on an endless coroutine started in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RandomColor : MonoBehaviour {
    private Button thisButton;
    private List<Color> colorList;
    private int index_color;
    // Интервал смены цвета
    public float selectColorTime = 1f;
    // Use this for initialization
    void Start()
    {
        colorList = new List<Color>(){
            Color.red, Color.yellow, Color.green, Color.white, Color.blue, Color.cyan, Color.magenta
        };
        thisButton = this.gameObject.GetComponent<Button>();
        StartCoroutine(SelectColor());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator SelectColor()
    {
        while (true)
        {
            // The interval is read each loop, so changing selectColorTime takes effect on the next
            // step.
            yield return new WaitForSeconds(selectColorTime);

            // Once the index passes the last colour it resets to 0 without recolouring, so after
            // magenta one interval passes before red returns.
            if (index_color < colorList.Count)
            {
                ColorBlock colors = thisButton.colors;
                colors.normalColor = colorList[index_color];
                thisButton.colors = colors;
                index_color++;
            }
            else
            {
                index_color = 0;
            }
        }
    }

}
