using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// тут основный функционал игрового ui на время самой игры, панели всякие, параметры отображения на экран и остальные методы
public class GameUI : MonoBehaviour {

	// здесь можно установить количество звезд за победу
	public int win_stars_chempion = 3; // главное - за полный хп базы
	public int win_stars = 1; // за остальное

	/// <summary>
	/// After the last enemy dies and all spawners finish, the result waits 3 game seconds.
	/// </summary>
	private float timer_to_win = 3f; // таймер времени, чтобы дать игроку шанс расставить башни и отслеживать результат

	public GameObject panelWinLose;
	public GameObject panelBackToMainMenu;
	public GameObject panelLoadScreen;

	public Text win_lose_text;
	public Text reward_stars;

	// ads
	private float timer_ads;
	private float time_ads = 30f;

	private int time_scale = 1;
	private const int time_scaler = 2;

	public Text time_scale_text; // текст скорости

	public Text base_health; // заглушка

	public Text current_wave;
	public Text gold;
	public Text ads;

	public Image imagePause;
	public Image imagePlay;

	private List<SpawnManager> spawnList;
	private int count_all_waves; // кол-во всех волн
	private int left_waves; // кол-во текущих волн

	// статусы
	private bool win; // победа
	private bool showed; // был ли уже выведен результат

	void Start () {
		panelWinLose.SetActive (false);
		// The wave total is summed once here, so spawners created later are not counted.
		spawnList = new List<SpawnManager>(FindObjectsOfType<SpawnManager>());
		foreach (SpawnManager s in spawnList) {
			count_all_waves += s.waves.Length;
		}

		panelLoadScreen.gameObject.SetActive (false);
		panelBackToMainMenu.SetActive (false);

		imagePause.gameObject.SetActive (true);
		ads.gameObject.SetActive (false);

		// настройка и запуск рекламы
		AppodealAds.Unity.Api.Appodeal.disableWriteExternalStoragePermissionCheck ();
		AppodealAds.Unity.Api.Appodeal.initialize (Game.appKey, AppodealAds.Unity.Api.Appodeal.INTERSTITIAL | AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
		AppodealAds.Unity.Api.Appodeal.hide (AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
	}
		
	void Update () { // получаем данные для всех юнитов из сценарного класса
		time_scale_text.text = System.String.Format("x{0}",time_scale); 

		// Indices add up across spawners, and the shown wave is one-based and capped at the total.
		// For example, two spawners of 3 waves each at indices 1 and 0 give v = 1, shown as "WAVE:
		// 2/6".
		int v = 0;
		left_waves = 0; // кол-во текущих волн
		foreach (SpawnManager s in spawnList) {
			v += s.index_current_wave;
			if (v < count_all_waves) {
				left_waves = v + 1;
			} else {
				left_waves = count_all_waves;
			}
		}
		current_wave.text = System.String.Format("WAVE: {0}/{1}", left_waves, count_all_waves);
		gold.text = System.String.Format("GOLD: {0}", Game.gold); // отображаем текущее золото

		// рекламные секунды
		if (timer_ads > 0) {
			timer_ads -= Time.deltaTime;
			ads.text = string.Format ("{0}", ((int)timer_ads).ToString ());
		} else {
			ads.gameObject.SetActive (false);
		}
	}

	void FixedUpdate () { // показываем результат выполнения задания если все враги уничтожены
		// Any live enemy or any spawner still running puts the result off to a later step.
		List<GameObject> gameObjectList = new List<GameObject>(GameObject.FindGameObjectsWithTag("enemy")); // все враги живы?
		if (gameObjectList.Count > 0) {
			return;
		}
		foreach (SpawnManager s in spawnList) { // все врагучие программы отработали?
			if (!s.endSpawn) {
				return;
			}
		}

		if (timer_to_win > 0) { // немного таймера чтобы игрок видел конец миссии
			timer_to_win -= Time.fixedDeltaTime;
			return;
		}

		HeadquatersAI headquater = FindObjectOfType<HeadquatersAI>();
		if (headquater.current_health > 0) { // победа
			// The showed flag keeps the rewards and the panel from being applied more than once.
			if (showed) { // если уже показано, то хватит
				return;
			}
			Time.timeScale = 0; // стопаем
			win = true;
			panelWinLose.SetActive (true);
			win_lose_text.text = "WIN";
			win_lose_text.color = Color.green;
			// Stars come only for the level right after the highest opened one. With opening_level
			// 2, only scene 3 pays; replays pay nothing.
			if ((Game.opening_level + 1) == Game.current_scene) { // начисляем звезды если открытый уровень = предыдущий + 1 (мы ничо не платим)
				int cur_win_stars = 0;
				if (headquater.current_health == headquater.health) { // если база целая, то золотая награда
					cur_win_stars = win_stars_chempion;
					reward_stars.text = String.Format ("YOUR HQ 100%\nYOUR REWARD: {0} STARS", cur_win_stars);
				} else { // иначе обычная
					// This is the remaining headquarters health as a whole percentage, shown for a
					// partial win.
					int currnet_persent = (int)((headquater.current_health / headquater.health) * 100);
					cur_win_stars = win_stars;
					reward_stars.text = String.Format ("YOUR HQ {0}%\nYOUR REWARD: {1} STARS", currnet_persent, cur_win_stars);
				}
				Game.stars += cur_win_stars;
				Game.stars_drive += cur_win_stars;
				Game.opening_level = Game.current_scene; // увеличиваем открытый уровень с учетом бесплатного размена
			} else { // если нет - то ничего не начисляем
				reward_stars.text = string.Empty;
			}
			showed = true; // теперь показано
		} else {
			win = false;
		}

	}
	// вспомогательные методы для описания ui элементов

	public void ClickTimeScale () {
		// After a win, the speed toggle is ignored so the time scale stays at 0.
		if (win) {
			return;
		}
		// The speed flips between 1 and time_scaler (2); other values are left as they are.
		switch (time_scale) {
		case 1:
			time_scale = time_scaler;
			break;
		case time_scaler:
			time_scale = 1;
			break;
		default:
			break;
		}
		if (Time.timeScale != 0) { // на паузе новая скорость ждёт снятия паузы
			Time.timeScale = time_scale;
		}
	}

	public void ClickPause () {
		// After a win or a defeat the result panel stays and time stays stopped.
		if (panelWinLose.activeSelf) {
			return;
		}
		imagePlay.gameObject.SetActive (false);
		imagePause.gameObject.SetActive (false);
		if (Time.timeScale != 0) {
			Time.timeScale = 0;
			imagePlay.gameObject.SetActive (true);
		} else {
			// Unpausing restores the chosen speed rather than plain 1.
			Time.timeScale = time_scale;
			imagePause.gameObject.SetActive (true);
		}
	}

	public void ClickMenu () {
		Time.timeScale = 0;
		panelBackToMainMenu.SetActive (true);
	}

	public void ClickContinue () {
		Time.timeScale = time_scale;
		panelBackToMainMenu.SetActive (false);
	}

	public void ClickRestart () { // перезагружаем текущую сцену
		SceneManager.LoadSceneAsync (Game.current_scene, LoadSceneMode.Single);
		// The speed is reset so the reloaded scene does not start paused or sped up.
		time_scale = 1;
		Time.timeScale = 1;
	}

	public void ClickBackToMainMenu () {
		panelLoadScreen.gameObject.SetActive (true);
		Game.isBackFromMission = true;
		SceneManager.LoadSceneAsync (Game.main_scene, LoadSceneMode.Single);
		AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
		AppodealAds.Unity.Api.Appodeal.show (AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
		time_scale = 1;
		Time.timeScale = 1;
	}

	public void ClickFreeGold () {
		// The ad button has a 30-second cooldown. is_gold tells the ad click callback to pay gold
		// instead of stars.
		if (timer_ads <= 0) {
			Game.is_gold = true;
			AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
			timer_ads = time_ads;
			ads.gameObject.SetActive (true);
		}
	}
}
