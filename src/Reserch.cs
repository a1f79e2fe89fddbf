/*
 * Drives the research screen. Each frame it shows the star balance, the cost of the chosen button
 * and the selected tower's stats with research applied, with a bracketed preview at the chosen
 * level. Upgrade spends stars to raise a research level, ResetClick zeroes all levels and refunds
 * stars, and the interstitial ad callbacks grant gold or stars. The selection (tower, research
 * type, button level, cost) is read from static fields on Game, which the research buttons fill in
 * before Upgrade is pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Common;

// базовый функционал исследований: апгрейды, сбрасывание, выбор танков для просмотра и тд.
public class Reserch : MonoBehaviour, IInterstitialAdListener {
	/// <summary>
	/// Seconds left before another ad may be offered. FreeStarsClick sets it to time_ads (30), and
	/// Update counts it down and shows it in whole seconds.
	/// </summary>
	private float timer_ads;

	public Text textADS;
	public GameObject panelEnoughStars; // если не хватает звезд, то появляется эта панелька, можно включить рекламу
	public Text armor;
	public Text health;
	public Text radius;
	public Text rate;
	public Text damage;
	public Image lav25;
	public Image t90;
	public Image mamont;
	public Image mamont_d;
	public Image buratino;
	public Text stars;
	public Text reserch_cost;
	public GameObject panelResetReserch;

	/// <summary>
	/// Found in Awake. UpdateReserchInfo reads its tower_prefab map, so a Game component must exist
	/// in the scene.
	/// </summary>
	private Game g;

	public int ads_stars = 10;

	private float time_ads = 30f;

	void Awake () {
		g = FindObjectOfType<Game> ();
		panelEnoughStars.gameObject.SetActive (false);
		panelResetReserch.gameObject.SetActive (false);
	}

	void Start () {
		AppodealAds.Unity.Api.Appodeal.setInterstitialCallbacks (this);
		AppodealAds.Unity.Api.Appodeal.disableWriteExternalStoragePermissionCheck ();
		AppodealAds.Unity.Api.Appodeal.initialize (Game.appKey, AppodealAds.Unity.Api.Appodeal.INTERSTITIAL | AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
		AppodealAds.Unity.Api.Appodeal.show (AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
	}
		
	void Update () { // обновляем информацию на экране
		stars.text = Game.stars.ToString ();
		reserch_cost.text = Game.reserch_cost.ToString ();
		UpdateReserchInfo ();
		if (timer_ads > 0) {
			timer_ads -= Time.deltaTime;
			textADS.text = string.Format ("{0}", ((int)timer_ads).ToString ());
		} else {
			textADS.gameObject.SetActive (false);
		}
	}

	public void Upgrade () { // апгрейд кнопки
		// Only the next level can be bought. Game.Update refreshes lvl_value_selected_btn_reserch
		// for the selected key, so with current level 2 only the button for level 3 passes, and
		// levels cannot be skipped or bought again.
		if (Game.button_reserch_level != (Game.lvl_value_selected_btn_reserch + 1)) { // если нажата кнопка неправильного уровня
			return; 
		}
		// Cost equal to the balance is enough. When short, the panel offering an ad for stars is
		// shown instead.
		if (Game.reserch_cost > Game.stars) { // если не хватает звезд
			panelEnoughStars.gameObject.SetActive (true);
			return;
		}
		if (Game.current_reserch == Game.TypeReserch.ALL5) { // это кнопка покупки информации сразу для всех исследований
			// reserch_key includes ALL5 itself, so this loop sets the five stats and the ALL5 key
			// of the current tower to the button level.
			foreach (KeyValuePair<Game.TypeReserch, string> r in Game.reserch_key) { // проходим через все
				string k = Game.tower_key [Game.current_tower] + Game.reserch_key [r.Key];
				Game.SetCurrentLvlFromResearchKey (k, Game.button_reserch_level);
			}
		}
		Game.SetCurrentLvlFromResearchKey (Game.key_selected_btn_reserch, Game.button_reserch_level); // обновляем уровень каждой кнопки выбранного исследования
		// Stars are taken once, even when ALL5 raised several keys.
		Game.stars -= Game.reserch_cost;
	}

	void UpdateReserchInfo () {
		GameObject selectedTower = g.tower_prefab [Game.current_tower];
		TowerAI t = selectedTower.GetComponent<TowerAI> ();
		// вывод параметров на экран
		lav25.gameObject.SetActive (Game.current_tower == Game.TypeTower.LAV);
		t90.gameObject.SetActive (Game.current_tower == Game.TypeTower.T90);
		mamont.gameObject.SetActive (Game.current_tower == Game.TypeTower.MAMONT);
		mamont_d.gameObject.SetActive (Game.current_tower == Game.TypeTower.MAMONT_D);
		buratino.gameObject.SetActive (Game.current_tower == Game.TypeTower.BURATINO);

		string armor_key = Game.currentTowerKey + Game.reserch_key[Game.TypeReserch.ARMOR];
		string health_key = Game.currentTowerKey + Game.reserch_key[Game.TypeReserch.HEALTH];
		string radius_key = Game.currentTowerKey + Game.reserch_key [Game.TypeReserch.RADIUS];
		string rate_key = Game.currentTowerKey + Game.reserch_key [Game.TypeReserch.RATE];
		string damage_key = Game.currentTowerKey + Game.reserch_key [Game.TypeReserch.DAMAGE];

		float armor_value = CalculateCurrentParameter (t.armor, armor_key);
		float health_value = CalculateCurrentParameter (t.health, health_key);
		float radius_value = CalculateCurrentParameter (t.max_attack_distance, radius_key);
		// Rate is shown as seconds between shots: 30 shots per minute at level 0 gives 60 / 30 =
		// 2.00.
		float rate_value = 60 / CalculateCurrentParameter (t.shots_per_minute, rate_key);
		float damage_value = CalculateCurrentParameter (t.damage, damage_key);

		armor.text = string.Format ("{0}", armor_value.ToString ());
		health.text = string.Format ("{0}", health_value.ToString());
		radius.text = string.Format ("{0}", radius_value.ToString ("0.00"));
		rate.text = string.Format ("{0}", rate_value.ToString ("0.00"));
		damage.text = string.Format ("{0}", damage_value.ToString ());

		// The bracketed value previews the stat at the pressed button's level. If that level is
		// not above the current one, the current value is repeated.
		float updated = 0;
		switch (Game.current_reserch) { // тут получаем значения улучшенных параметров
		case Game.TypeReserch.ARMOR:
			updated = CalculateUpdatedParameter (t.armor);
			armor.text = string.Format ("{0} ({1})", armor_value.ToString (), (armor_value >= updated ? armor_value.ToString () : updated.ToString())); // если улучшение меньше текущего, то показываем текущее, чтобы не пугать ребят
			break;
		case Game.TypeReserch.HEALTH:
			updated = CalculateUpdatedParameter (t.health);
			health.text = string.Format ("{0} ({1})", health_value.ToString (), (health_value >= updated ? health_value.ToString () : updated.ToString()));
			break;
		case Game.TypeReserch.RADIUS:
			updated = CalculateUpdatedParameter (t.max_attack_distance);
			radius.text = string.Format ("{0} ({1})", radius_value.ToString ("0.00"), (radius_value >= updated ? radius_value.ToString ("0.00") : updated.ToString ("0.00")));
			break;
		case Game.TypeReserch.RATE:
			updated = 60 / CalculateUpdatedParameter (t.shots_per_minute); 
			// For rate a smaller interval is better, so the comparison is reversed and the current
			// value is kept when it is already shorter.
			rate.text = string.Format ("{0} ({1})", rate_value.ToString ("0.00"), (rate_value <= updated ? rate_value.ToString ("0.00") : updated.ToString ("0.00")));
			break;
		case Game.TypeReserch.DAMAGE:
			updated = CalculateUpdatedParameter (t.damage);
			damage.text = string.Format ("{0} ({1})", damage_value.ToString (), (damage_value >= updated ? damage_value.ToString () : updated.ToString()));
			break;
		case Game.TypeReserch.ALL5:
			// Тут частный случай: все параметры улучшаются (т.е. изменения до всех предыдущих по ветке)
			updated = CalculateUpdatedParameter (t.armor);
			armor.text = string.Format ("{0} ({1})", armor_value.ToString (), (armor_value >= updated ? armor_value.ToString () : updated.ToString())); // тут оцениваем новое значение, чтобы не показывать лишнего
			updated = CalculateUpdatedParameter (t.health);
			health.text = string.Format ("{0} ({1})", health_value.ToString (), (health_value >= updated ? health_value.ToString () : updated.ToString()));
			updated = CalculateUpdatedParameter (t.max_attack_distance);
			radius.text = string.Format ("{0} ({1})", radius_value.ToString ("0.00"), (radius_value >= updated ? radius_value.ToString ("0.00") : updated.ToString ("0.00")));
			updated = 60 / CalculateUpdatedParameter (t.shots_per_minute); 
			rate.text = string.Format ("{0} ({1})", rate_value.ToString ("0.00"), (rate_value <= updated ? rate_value.ToString ("0.00") : updated.ToString ("0.00")));
			updated = CalculateUpdatedParameter (t.damage);
			damage.text = string.Format ("{0} ({1})", damage_value.ToString (), (damage_value >= updated ? damage_value.ToString () : updated.ToString ()));
			break;
		}
	}
		
	private float CalculateCurrentParameter (float val, string key) { // расчет текущего значения
		foreach (research r in Game.researches) { // ищем нужную ветку и ключ
			if (r.key == key) {
				// Example: armor 10 with level 2 and multiplier 0.1 gives 10 * (1 + 0.2) = 12.
				return val * (1 + (r.val * Game.reserch_multipler)); // тут расчет исходя из множителя улучшения
			}
		}
		return 0;
	}

	private float CalculateUpdatedParameter (float val) { // расчет нового параметра с учетом улучшений
		// Uses the level of the last pressed button rather than a stored level, so the preview
		// follows the button selection: level 3 with base 10 gives 13.
		return val * (1 + (Game.button_reserch_level * Game.reserch_multipler));
	}

	public void ResetClick () { // сбрасывание прокачки параметров и начисление 80% от накопленных звезд
		foreach (research r in Game.researches) {
			r.val = 0;
		}
		// The balance is replaced, not added to. stars_drive counts stars earned and is left
		// untouched, so with 50 earned the player ends with 40 whatever was spent.
		Game.stars = 0;
		Game.stars += (int)(0.8f * Game.stars_drive); // отсюда начисляем...
		panelResetReserch.gameObject.SetActive (false);
	}

	public void FreeStarsClick () {
		// Ignored while the countdown runs, so ads cannot be shown more often than every 30
		// seconds.
		if (timer_ads <= 0) {
			AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
			panelEnoughStars.gameObject.SetActive (false);
			timer_ads = time_ads;
			textADS.gameObject.SetActive (true);
		}
	}
		
	#region AppodealAds
	// колбэки рекламы: начисление золота или звезд
	public void onInterstitialLoaded() { 
		print ("Interstitial loaded");
	}

	public void onInterstitialFailedToLoad() {
		print ("Interstitial failed");
	}

	public void onInterstitialShown() {
		print ("Interstitial opened");
	}

	public void onInterstitialClicked() {
		// is_gold is set by the in-game free gold button, so a click there adds free_gold_pack
		// gold. Otherwise the ad came from this screen and gives ads_stars to both the balance and
		// the earned total that ResetClick uses.
		if (Game.is_gold) {
			Game.gold += Game.free_gold_pack;
		} else {
			Game.stars +=  ads_stars;
			Game.stars_drive += ads_stars;
			panelEnoughStars.gameObject.SetActive (false);
		}
	}

	public void onInterstitialClosed() {
		// Clearing the flag on close makes the next ad default to a star reward.
		Game.is_gold = false;
	}
	#endregion
}
