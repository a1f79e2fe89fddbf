/*
 * Switches the main menu between its panels, which are kept in a dictionary keyed by panel type.
 * Each Click method hides every panel and then shows one. Awake builds the map and opens the main
 * panel. ClickLoading also tells the loading panel's Loading component to save the game parameters
 * on its next Update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Базовый скрипт основного меню, которым переключаешься главному меню, где выбрать уровни, исследования и пр.
public class MainMenuUI : MonoBehaviour {

	public enum TypeMainMenuPanel {
		MAIN,
		RESERCH,
		LOADING,
		MISSIONS,
        MISSIONS1
	}

	public Text version;

	public GameObject panelMain;
	public GameObject panelReserch;
	public GameObject panelMissions;
    public GameObject panelMissions1;
    public GameObject panelLoading;

	/// <summary>
	/// Filled in Awake with one entry per panel type. ResetAllPanel walks this map, so a new panel
	/// must be added here or the other buttons will not hide it.
	/// </summary>
	private Dictionary<TypeMainMenuPanel, GameObject> panel;

	public void Awake () {
		version.text = System.String.Format("Version: {0}", Application.version);
		panel = new Dictionary<TypeMainMenuPanel, GameObject>();
		panel.Add (TypeMainMenuPanel.MAIN, panelMain);
		panel.Add (TypeMainMenuPanel.RESERCH, panelReserch);
		panel.Add (TypeMainMenuPanel.LOADING, panelLoading);
		panel.Add (TypeMainMenuPanel.MISSIONS, panelMissions);
        panel.Add (TypeMainMenuPanel.MISSIONS1, panelMissions1);
        ClickMain ();
	}

	void Update () {
		// Game.isBackFromMission is set when leaving a mission. Clearing it after one switch
		// leaves the player free to change panels afterwards.
		if (Game.isBackFromMission) { // если вернулись из миссии, то переключаемся на панель с миссиями
			ClickGame ();
			Game.isBackFromMission = false;
		}
	}

	void ResetAllPanel () { // закрываем все панели
		foreach (KeyValuePair<TypeMainMenuPanel, GameObject> p in panel) {
			p.Value.SetActive (false);
		}
	}

	public void ClickMain () { // панели
		ResetAllPanel();
		panel[TypeMainMenuPanel.MAIN].SetActive (true);
	}

	public void ClickGame () {
		ResetAllPanel();
		panel[TypeMainMenuPanel.MISSIONS].SetActive (true);
	}

	public void ClickReserch () {
		ResetAllPanel();
		panel[TypeMainMenuPanel.RESERCH].SetActive (true);
	}

	public void ClickLoading () {
		ResetAllPanel();
		panel[TypeMainMenuPanel.LOADING].SetActive (true);
		Loading l = panel[TypeMainMenuPanel.LOADING].GetComponent<Loading> ();
		l.ShowLoading (true);
	}

	public void ClickExit () {
		Application.Quit ();
	}
		
	public void ClickPreviousMissions () {
		ResetAllPanel ();
		panel[TypeMainMenuPanel.MISSIONS].SetActive (true);
	}

	public void ClickNextMissions () {
		ResetAllPanel ();
		panel[TypeMainMenuPanel.MISSIONS1].SetActive (true);
	}
}
