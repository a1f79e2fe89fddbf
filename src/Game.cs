using System.Collections.Generic;
using AssemblyCSharp.Scripts.Common;
using UnityEngine;

// Общие параметры для игрока во всей игре: золото, звезды, настройки покупок, открытые уровни и тд
public class Game : MonoBehaviour {

	// типы доступных исследований
	public enum TypeReserch {
		ARMOR,
		HEALTH,
		RADIUS,
		RATE,
		DAMAGE,
		ALL5
	}

	// типы доступных башен
	public enum TypeTower {
		LAV,
		T90,
		MAMONT,
		MAMONT_D,
		BURATINO
	}

	/// <summary>
	/// Scene index of the main menu. Level loads and the return to the menu use these build indices
	/// directly.
	/// </summary>
	public static int main_scene = 0; // главное меню, дефолт
	public static int current_scene = 0; // текущий уровень
	public static bool isBackFromMission = false; // выход из уровня

	// текущие параметры в текущем сеансе (выбранный танк, выбранное исследование, выбранный множитель, цена за исследование на текущют кнопку и телей ли платная или бесплатная)
	public static TypeTower current_tower = TypeTower.LAV;
	public static TypeReserch current_reserch = TypeReserch.ARMOR;
	/// <summary>
	/// Each research level adds 10% of the base value. For example, level 3 gives base * (1 + 3 *
	/// 0.1) = 1.3 * base.
	/// </summary>
	public static float reserch_multipler = 0.1f;
	public static int reserch_cost = 0;
	public static bool is_gold = false;

	public GameObject prefabLAV;
	public GameObject prefabT90;
	public GameObject prefabMamont;
	public GameObject prefabMamontD;
	public GameObject prefabBuratino;
	public GameObject prefabPlatform;
	public static GameObject selected_unit; // выделенный пустой юнит для установки исследования
	public static Dictionary<TypeTower, string> tower_key; // словарь для определения по конкретной башне конкретный набор ключей
	public Dictionary<TypeTower, GameObject> tower_prefab; // слловарь для выбора конкретной башни из префабов

	public static Dictionary<TypeReserch, string> reserch_key; // для определения по конкретному исследованию определенный набор ключей
	public static List<research> researches; // исследования
	public static string key_selected_btn_reserch; // ключ выбранного исследования
	public static int lvl_value_selected_btn_reserch; // текущий уровень выбранного исследования
	public static int button_reserch_level; // устанавливаемый уровень исследования по номеру кнопки

	public static string appKey = "YOUR_APPODEAL_APP_KEY"; // ключи для Appodeal

	private const string keyOpenLvl = "OPENLVL"; // ключ для открытых уровней
	private const string keyStars = "STARS"; // ключ для звезд
	private const string keyStarsDrive = "STARSDRIVE"; // ключ для накопленных звезд
	private const string keyGolg = "GOLD"; // ключ для золота

	/// <summary>
	/// Gold is never written to PlayerPrefs, so every Awake or LoadParameters starts the player
	/// again at this amount.
	/// </summary>
	private const int start_gold = 15000; // стартовое кол-во золота

	// переменные для хранения данных
	private static string _opening_level = string.Empty; 
	private static string _stars = string.Empty;
	private static string _stars_drive = string.Empty;
	private static string _gold = string.Empty;
	/// <summary>
	/// The pack amount is held encrypted with the gold key and read only through free_gold_pack.
	/// </summary>
	private static string _free_gold_pack = BSF.Encrypt("7000", keyGolg); // бесплатное золото

	void Awake () {
		gold = start_gold; // установка стартового золота

		// инициализируем ключи - башни,, исследования, связку - башня : префаб, связка - исследвоание : ключ
		tower_key = new Dictionary<TypeTower, string>();
		tower_key.Add (TypeTower.LAV, "LAV");
		tower_key.Add(TypeTower.T90, "T90");
		tower_key.Add(TypeTower.MAMONT, "MAMONT");
		tower_key.Add(TypeTower.MAMONT_D, "MAMONT_D");
		tower_key.Add(TypeTower.BURATINO, "BURATINO");

		reserch_key = new Dictionary<TypeReserch, string>();
		reserch_key.Add(TypeReserch.ARMOR, "ARMOR");
		reserch_key.Add(TypeReserch.HEALTH, "HEALTH");
		reserch_key.Add(TypeReserch.RADIUS, "RADIUS");
		reserch_key.Add(TypeReserch.RATE, "RATE");
		reserch_key.Add(TypeReserch.DAMAGE, "DAMAGE");
        reserch_key.Add(TypeReserch.ALL5, "ALL5");

		tower_prefab = new Dictionary<TypeTower, GameObject>();
		tower_prefab.Add(TypeTower.LAV, prefabLAV);
		tower_prefab.Add(TypeTower.T90, prefabT90);
		tower_prefab.Add(TypeTower.MAMONT, prefabMamont);
		tower_prefab.Add(TypeTower.MAMONT_D, prefabMamontD);
		tower_prefab.Add(TypeTower.BURATINO, prefabBuratino);

		// This must run after the dictionaries are filled, because ReadReserches walks tower_key
		// and reserch_key.
		LoadParameters(); // загружаем все
	}
		
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep; // не засыпать то есть
	}

	void OnDisable () {
		SaveParameters(); // сохраняем все
	}
		
	void Update () {
		// Research keys are tower name plus research name, e.g. "LAV" + "ARMOR" = "LAVARMOR". If
		// no entry matches, the level from the previous frame stays.
		key_selected_btn_reserch = tower_key[current_tower] + reserch_key[current_reserch]; // формируем ключ выбранного исследования
		foreach (research q in researches) { // заполняем текущий уровень выбранного исследования
			if (q.key == key_selected_btn_reserch) {
				lvl_value_selected_btn_reserch = q.val;
			}
		}
	}

	#region Save load operations with parameters
	// метод для загрузки
	public static void LoadParameters () { 
		gold = start_gold;
		opening_level = Load (keyOpenLvl, 0);
		// A missing or unreadable entry gives 10 starting stars and level 0 opened.
		stars = Load (keyStars, 10);
		stars_drive = Load(keyStarsDrive, 10);
		ReadReserches ();
	}

	// метод для сохранения
	public static void SaveParameters () {
		Save (keyOpenLvl, opening_level.ToString ());
		Save (keyStars, stars.ToString ());
		Save(keyStarsDrive, stars_drive.ToString());
		SaveResearches ();
		PlayerPrefs.Save ();
	}

	// метод формирует пары ключ-значение для всех исследований
	public static void ReadReserches () {
		// The list is rebuilt from scratch: 5 towers times 6 researches gives 30 entries, ALL5
		// included.
		researches = new List<research> ();
		foreach (KeyValuePair<TypeTower, string> t in tower_key) {
			foreach (KeyValuePair<TypeReserch, string> s in reserch_key) {
				string k = (t.Value + s.Value);
				int v = Game.Load (k, 0);
				research r = new research (k, v);
				researches.Add (r);
			}
		}
	}

	// сохраняем все исследования по отдельности
	private static void SaveResearches () {
		foreach (research r in researches) {
			Save (r.key, r.val.ToString ());
		}
	}
		
	// для вычисления выбранного исследования по его ключу
	public static int GetCurrentLvlFromResearchKey (string key){
		foreach (research r in researches) {
			if (r.key == key) {
				return r.val;
			}
		}
		// An unknown key reads as 0, the same as a research never bought.
		return 0;
	}

	// для установки выбранного исследования по его ключу
	public static void SetCurrentLvlFromResearchKey (string key, int val) {
		// Every matching entry is set; if nothing matches, nothing changes.
		foreach (research r in researches) {
			if (r.key == key) {
				r.val = val;
			}
		}
	}

	// получаем выбранный ключ для исследования
	public static string currentReserchKey {
		get {
			return reserch_key[current_reserch];
		}
	}

	// получаем ключ для выбранного юнита
	public static string currentTowerKey {
		get {
			return tower_key[current_tower];
		}
	}
	#endregion

	#region Accessors For Saved Data
	// далее идут сеттеры и геттеры для доступа к параметрам

	public static int opening_level {
		// In memory the values exist only in encrypted form. Every read decrypts and parses, and
		// every write encrypts again.
		get {
			return System.Convert.ToInt32 (BSF.Decrypt (_opening_level, keyOpenLvl));
		}
		set {
			_opening_level = BSF.Encrypt (value.ToString (), keyOpenLvl);
		}
	}

	public static int stars {
		get {
			return System.Convert.ToInt32 (BSF.Decrypt (_stars, keyStars));
		}
		set {
			_stars = BSF.Encrypt (value.ToString (), keyStars);
		}
	}

	public static int stars_drive {
		get {
			return System.Convert.ToInt32(BSF.Decrypt(_stars_drive, keyStarsDrive));
		}
		set {
			_stars_drive = BSF.Encrypt(value.ToString(), keyStarsDrive);
		}
	}

	public static int gold {
		get {
			return System.Convert.ToInt32 (BSF.Decrypt (_gold, keyGolg));
		}
		set {
			_gold = BSF.Encrypt (value.ToString (), keyGolg);
		}
	}

	public static int free_gold_pack {
		get {
			return System.Convert.ToInt32 (BSF.Decrypt (_free_gold_pack, keyGolg));
		}
	}
	#endregion

	#region Encrypt/Decrypt for saves and loads operations
	public static void Save (string key, string value) { // метод для сохранения данных
		// Both the PlayerPrefs name and the value are encrypted with the plain key as passphrase.
		// Load must derive the name the same way to find the entry.
		string k = AES.Encrypt (key, key);
		string v = AES.Encrypt (value, key);
		PlayerPrefs.SetString (k, v);
	}

	public static string Load (string key) { // метод для загрузки данных
		string k = AES.Encrypt (key, key);
		string v = PlayerPrefs.GetString (k, string.Empty);
		string r = AES.Decrypt (v, key);
		// A null or empty decryption result is reported as an empty string.
		if (r != null && r != string.Empty) {
			return r;
		}
		return string.Empty;
	}

	public static int Load (string key, int defaulth_value) { // перегруженный метод для загрузки данных
		string k = AES.Encrypt (key, key);
		string v = PlayerPrefs.GetString (k, string.Empty);
		string r = AES.Decrypt (v, key);
		// Any failed parse, including an entry that was never saved, returns the supplied default.
		try {
			return System.Convert.ToInt32 (r);
		} catch {
			return defaulth_value;
		}
	}
	#endregion
}
