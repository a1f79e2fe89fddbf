using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// базовый функционал кпопки для выбора миссий
public class MissionButton : MonoBehaviour {
	/// <summary>
	/// id_button is compared with the opened level. id_level is the scene index to load, and the
	/// two may differ.
	/// </summary>
	public int id_button; // номер кнопки так сказать ну вы понели
	public int id_level; // номер уровня сцены для загрузки

	public Button this_button;
	public Image lock_image;

	public bool locked = true;

	void Start () {
		this_button = gameObject.GetComponent<Button> ();
	}

	void Update () {
		// With opening_level 2, buttons 1 to 3 are unlocked.
		if (id_button <= (Game.opening_level + 1)) { // если кнопка уровня меньше или равна открытому уровню, то он доступен
			this_button.interactable = true;
			locked = false;
			lock_image.enabled = false;
		} else {
			this_button.interactable = false;
			locked = true;
			lock_image.enabled = true;
		}
	}

	public void Click () {
		// The lock is checked again so a click arriving before the Update refresh cannot load a
		// locked level.
		if (!locked) {
			Game.current_scene = id_level;
			SceneManager.LoadSceneAsync (id_level, LoadSceneMode.Single);
		}
	}
}
