/*
 * Builds the main-menu scene on one canvas: a main panel with play, research, exit and music
 * controls, two mission pages, a loading panel and the research panel. MainMenuUI receives the
 * panels, and Reserch receives the research pictures, labels and sub-panels. Buttons reach those
 * components' methods through onClick.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

// Build index 0: the main menu.
public static class MenuScene {
	public static void Build () {
		Prefabs.CreateGame();
		GameObject canvas = Obj("Canvas");
		MainMenuUI menu = canvas.AddComponent<MainMenuUI>();
		Reserch reserch = canvas.AddComponent<Reserch>();
		menu.version = Label("Version", canvas);

		menu.panelMain = Obj("PanelMain", canvas);
		// Click returns the button, so RandomColor goes on the Play button's own object.
		Click("Play", menu.panelMain, menu.ClickGame).gameObject.AddComponent<RandomColor>();
		Click("Research", menu.panelMain, menu.ClickReserch);
		Click("Exit", menu.panelMain, menu.ClickExit);
		GameObject music = Obj("Music", menu.panelMain);
		MusicBox box = music.AddComponent<MusicBox>();
		music.AddComponent<AudioSource>();
		music.AddComponent<Image>();
		// The AudioSource sits on the same object as MusicBox. The seven tracks are silent clips
		// of 4 to 7 seconds.
		music.AddComponent<Button>().onClick.AddListener(box.MusicButtonClick);
		box.track_1 = Clip("track1", 4);
		box.track_2 = Clip("track2", 5);
		box.track_3 = Clip("track3", 6);
		box.track_4 = Clip("track4", 4);
		box.track_5 = Clip("track5", 5);
		box.track_6 = Clip("track6", 6);
		box.track_7 = Clip("track7", 7);
		box.spriteMusOn = new Sprite { name = "MusicOn" };
		box.spriteMusOff = new Sprite { name = "MusicOff" };

		menu.panelMissions = Obj("PanelMissions", canvas);
		// Each mission loads the scene with the same number; ids 1 and 2 go on the first page and
		// id 3 on the second.
		Mission(1, 1, menu);
		Mission(2, 2, menu);
		Click("Next", menu.panelMissions, menu.ClickNextMissions);
		Click("Back", menu.panelMissions, menu.ClickMain);
		menu.panelMissions1 = Obj("PanelMissions1", canvas);
		Mission(3, 3, menu);
		Click("Previous", menu.panelMissions1, menu.ClickPreviousMissions);
		Click("Back", menu.panelMissions1, menu.ClickMain);

		menu.panelLoading = Obj("PanelLoading", canvas);
		menu.panelLoading.AddComponent<Loading>().loading = Label("LoadingText", menu.panelLoading);

		GameObject panel = menu.panelReserch = Obj("PanelReserch", canvas);
		foreach (Game.TypeTower type in System.Enum.GetValues(typeof(Game.TypeTower))) {
			Button b = Click(type.ToString(), panel);
			TowerButton t = b.gameObject.AddComponent<TowerButton>();
			t.type_tower = type;
			t.aura = Obj(type + "Aura", b.gameObject);
			b.onClick.AddListener(t.Click);
		}
		reserch.lav25 = Picture("PictureLAV", panel, "LAV");
		reserch.t90 = Picture("PictureT90", panel, "T90");
		reserch.mamont = Picture("PictureMAMONT", panel, "MAMONT");
		reserch.mamont_d = Picture("PictureMAMONT_D", panel, "MAMONT_D");
		reserch.buratino = Picture("PictureBURATINO", panel, "BURATINO");
		reserch.armor = Label("Armor", panel);
		reserch.health = Label("Health", panel);
		reserch.radius = Label("Radius", panel);
		reserch.rate = Label("Rate", panel);
		reserch.damage = Label("Damage", panel);
		reserch.stars = Label("Stars", panel);
		reserch.reserch_cost = Label("Cost", panel);
		reserch.textADS = Label("AdTimer", panel);
		// Walks every TypeReserch value below ALL5 in numeric order and gives each one three
		// buttons, named type plus level, such as ARMOR1 to ARMOR3, costing 5, 10 and 15.
		for (Game.TypeReserch type = Game.TypeReserch.ARMOR; type < Game.TypeReserch.ALL5; type++)
			for (int level = 1; level <= 3; level++) {
				Button b = Click(type.ToString() + level, panel);
				ReserchButton r = b.gameObject.AddComponent<ReserchButton>();
				r.type_reserch = type;
				r.level = level;
				r.cost = 5 * level;
				// The button's own Image serves as its aura, while the lock picture is a child
				// object.
				r.aura = b.gameObject.AddComponent<Image>();
				r.lockImage = Picture(b.gameObject.name + "Lock", b.gameObject);
				b.onClick.AddListener(r.ButtonClick);
			}
		// ALL5 gets a single button costing 20 and no lock picture.
		Button all = Click("ALL5", panel);
		ReserchAll5Button all5 = all.gameObject.AddComponent<ReserchAll5Button>();
		all5.type_reserch = Game.TypeReserch.ALL5;
		all5.cost = 20;
		all5.aura = all.gameObject.AddComponent<Image>();
		all.onClick.AddListener(all5.ButtonClick);
		Click("Upgrade", panel, reserch.Upgrade);
		reserch.panelResetReserch = Obj("PanelResetReserch", panel);
		// Lambdas open the reset panel and close both sub-panels; only Yes and FreeStars call
		// Reserch methods.
		Click("Reset", panel, () => reserch.panelResetReserch.SetActive(true));
		Click("Yes", reserch.panelResetReserch, reserch.ResetClick);
		Click("No", reserch.panelResetReserch, () => reserch.panelResetReserch.SetActive(false));
		reserch.panelEnoughStars = Obj("PanelEnoughStars", panel);
		Label("NotEnoughStars", reserch.panelEnoughStars, "NOT ENOUGH STARS");
		Click("FreeStars", reserch.panelEnoughStars, reserch.FreeStarsClick);
		Click("Close", reserch.panelEnoughStars, () => reserch.panelEnoughStars.SetActive(false));
		Click("Back", panel, menu.ClickMain);
	}

	/// <summary>
	/// Adds one mission button with a lock picture, on the first page for ids below 3 and on the
	/// second page otherwise. A click runs MissionButton.Click and then menu.ClickLoading, in the
	/// order the listeners were added.
	/// </summary>
	static void Mission (int id, int scene, MainMenuUI menu) {
		Button b = Click("Mission" + id, id < 3 ? menu.panelMissions : menu.panelMissions1);
		MissionButton m = b.gameObject.AddComponent<MissionButton>();
		m.id_button = id;
		m.id_level = scene;
		m.lock_image = Picture("Mission" + id + "Lock", b.gameObject);
		b.onClick.AddListener(m.Click);
		b.onClick.AddListener(menu.ClickLoading);
	}
}
