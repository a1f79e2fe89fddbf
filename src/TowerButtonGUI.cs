using UnityEngine;
using UnityEngine.UI;

// тут основные параметры для кнопки для выбранной в начале башни
public class TowerButtonGUI : MonoBehaviour {
	private Game g;
	private Tools tools;

	public Game.TypeTower type_tower; // установка типа башни
	public AudioClip clipErrorClick; // нет достаточного бабла
	public AudioClip clipClick; // успешная установка

	void Start () {
		g = FindObjectOfType<Game> ();
		tools = gameObject.AddComponent<Tools> ();
	}
		
	void Update () {
		
	}

	public void Click () { // устанавливаем в пустой юнит либо ругаемся на нехватку бабла
		TowerAI tower_ai = g.tower_prefab[type_tower].GetComponent<TowerAI>();
		// Cost is checked before the slot, so the error sound plays even when no slot is selected.
		if (tower_ai.cost > Game.gold) {
			tools.CreateAudioSource ("errorClick", 300, 3f, clipErrorClick, false, true, true);
			return;
		}
		// Gold is deducted only when a tower is actually placed on the selected slot.
		if (Game.selected_unit) { // если выбран юнит
			tools.CreateAudioSource ("instalClick", 300, 3f, clipClick, false, true, true);
			Instantiate (g.tower_prefab[type_tower], Game.selected_unit.transform.position, Game.selected_unit.transform.rotation);
			Destroy (Game.selected_unit);
			Game.selected_unit = null;
			Game.gold -= tower_ai.cost;
		}
	}
}
