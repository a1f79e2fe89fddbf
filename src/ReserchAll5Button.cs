using UnityEngine;
using UnityEngine.UI;

// кпопка для апгрейда и цвета исследований, следит за тем что нужно а что нет и пр. параметры
public class ReserchAll5Button : MonoBehaviour {
	public Game.TypeReserch type_reserch;
	public int cost;
	public string key;
	/// <summary>
	/// Each button stands for this single level. It is not set anywhere, so it stays 1.
	/// </summary>
	private int level = 1;
	private int current_reserch_level;
	public Image aura;
	private Color auraColor;

	void Start () {
	}
		
	void Update () { // обновляем состяние бара в зависимости от того апается или нет
		key = Game.currentTowerKey + Game.reserch_key [type_reserch];
		current_reserch_level = Game.GetCurrentLvlFromResearchKey (key);
		UpdateAura ();
	}

	public void UpdateAura () { // апает зеленым, следующее желтый, то что можно апнуть
		// The aura is green when the level is reached and yellow when it is next to buy. Otherwise
		// the previous color stays.
		if (level <= current_reserch_level) {
			auraColor = Color.green;
		} 
		if (level == current_reserch_level + 1) {
			auraColor = Color.yellow; 
		}
		aura.color = auraColor;
	}

	public void ButtonClick () { // выбираем кнопку для улучшения
		// The click only records the selection. Reserch.Upgrade reads these values when buying.
		Game.button_reserch_level = level;
		Game.current_reserch = type_reserch;
		Game.reserch_cost = cost;
	}
}
