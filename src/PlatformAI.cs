using UnityEngine;

public class PlatformAI : MonoBehaviour
{

    SpriteRenderer s_render;

    // Start is called before the first frame update
    void Start()
    {
        s_render = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Selection is shared with units through Game.selected_unit, so clicking a unit turns this
        // platform back to white.
        if (gameObject == Game.selected_unit)
            s_render.color = Color.green;
        else
            s_render.color = Color.white;
    }

    private void OnMouseDown()
    {
        Game.selected_unit = gameObject;
    }
}
