/*
 * Builds one level scene whose wave contents grow with the level number. It creates the Game
 * object with the tower prefabs, an HQ with its smoke and detonation effects, a five-point enemy
 * route, a spawn manager with level + 1 waves, platforms and two obstacles, and the in-game
 * canvas. The route ends at (10, 0), the HQ's own position, and the spawn point at (-12, 0) lies
 * left of the first waypoint.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

// Build indices 1 to 3: the levels, later ones harder.
public static class LevelScene {
	public static void Build (int level) {
		Game game = Prefabs.CreateGame();
		GameObject hq = Obj("HQ", null, 10, 0);
		hq.tag = "headquaters";
		HeadquatersAI h = hq.AddComponent<HeadquatersAI>();
		h.smallSmoke = Particles("SmallSmoke", hq, 5f);
		h.nuclearSmoke = Particles("NuclearSmoke", hq, 5f);
		h.detonation = Particles("Detonation", hq, 0.8f);

		GameObject route = Obj("Waypoints");
		// The two arrays are paired by index, so the points run (-6,0), (-6,4), (2,4), (2,0),
		// (10,0).
		float[] xs = { -6, -6, 2, 2, 10 }, ys = { 0, 4, 4, 0, 0 };
		// The new array is both stored on the Waypoints component and kept in points, so the loop
		// below fills the component's array through the same reference.
		Transform[] points = route.AddComponent<Waypoints>().waypoints = new Transform[xs.Length];
		for (int i = 0; i < xs.Length; i++) points[i] = Obj("Point" + i, route, xs[i], ys[i]).transform;

		GameObject spawner = Obj("SpawnManager");
		SpawnManager sm = spawner.AddComponent<SpawnManager>();
		sm.waypoints = route;
		sm.prefJeepMG = Prefabs.Enemy<BulletAI>("JeepMG", 250, 5, 15, 2.5f, 120, 1.5f, 1500, "Bullet");
		sm.prefJeepRocket = Prefabs.Enemy<RocketAI>("JeepRocket", 300, 10, 40, 3f, 20, 1.3f, 1500, "Rocket");
		sm.prefTankKrestovik = Prefabs.Enemy<WhizbangAI>("Krestovik", 900, 35, 60, 3f, 15, 1f, 2500, "Whizbang");
		GameObject point = Obj("SpawnPoint", spawner, -12, 0);
		point.AddComponent<SpawnPointManager>().portal = Hidden("Portal", point);
		sm.spawnPoint = point.transform;
		// Level 1 gets two waves and level 3 gets four.
		sm.waves = new GameObject[level + 1];
		for (int i = 0; i < sm.waves.Length; i++) {
			GameObject g = Obj("Wave" + (i + 1), spawner);
			SpawnWave w = g.AddComponent<SpawnWave>();
			w.timeWait = 6;
			w.timeSpawn = 8;
			// Each later wave trades MG jeeps for rocket jeeps and tanks; for level 2, wave index
			// 2 gets 4 - 2 = 2 MG jeeps, 2 + 2 - 1 = 3 rocket jeeps and 2 + 2 - 2 = 2 tanks.
			w.amountJeepMG = 4 - i;
			w.amountJeepRocket = i + level - 1;
			w.amountTankKrestovik = i + level - 2;
			sm.waves[i] = g;
		}

		float[] px = { -8, -4, 0, 4, 6 }, py = { 2, 2, 2, 2, -2 };
		for (int i = 0; i < px.Length; i++) Prefabs.Platform("Platform" + (i + 1), null, px[i], py[i]);
		GameObject brick = Obj("Brick", null, -5, 1);
		brick.tag = "brick";
		Collider(brick, obstaclesLayer, 0.3f);
		GameObject rock = Obj("Rock", null, 1, 3);
		rock.tag = "rock";
		Collider(rock, obstaclesLayer, 0.3f);

		GameObject canvas = Obj("Canvas");
		GameUI ui = canvas.AddComponent<GameUI>();
		ui.time_scale_text = Label("TimeScale", canvas);
		ui.base_health = Label("Base", canvas);
		ui.current_wave = Label("Wave", canvas);
		ui.gold = Label("Gold", canvas);
		Click("Speed", canvas, ui.ClickTimeScale);
		Button pause = Click("Pause", canvas, ui.ClickPause);
		ui.imagePause = Picture("PauseIcon", pause.gameObject, "Pause");
		ui.imagePlay = Picture("PlayIcon", pause.gameObject, "Play");
		// The play icon starts hidden, so only the pause icon shows at first.
		ui.imagePlay.gameObject.SetActive(false);
		Click("Menu", canvas, ui.ClickMenu);
		Click("FreeGold", canvas, ui.ClickFreeGold);
		ui.ads = Label("AdTimer", canvas);
		// Adds one button for each tower type, each with its own placed and error clips;
		// TowerButtonGUI.Click is added to onClick after the component exists, because Click is
		// called before that component is added.
		foreach (Game.TypeTower type in System.Enum.GetValues(typeof(Game.TypeTower))) {
			Button b = Click("Tower" + type, canvas);
			TowerButtonGUI t = b.gameObject.AddComponent<TowerButtonGUI>();
			t.type_tower = type;
			t.clipClick = Clip("placed", 0.5f);
			t.clipErrorClick = Clip("error", 0.5f);
			b.onClick.AddListener(t.Click);
		}
		ui.panelWinLose = Obj("PanelWinLose", canvas);
		ui.win_lose_text = Label("Result", ui.panelWinLose);
		ui.reward_stars = Label("Reward", ui.panelWinLose);
		Click("Restart", ui.panelWinLose, ui.ClickRestart);
		Click("ToMainMenu", ui.panelWinLose, ui.ClickBackToMainMenu);
		ui.panelBackToMainMenu = Obj("PanelBackToMainMenu", canvas);
		Click("Continue", ui.panelBackToMainMenu, ui.ClickContinue);
		Click("BackToMenu", ui.panelBackToMainMenu, ui.ClickBackToMainMenu);
		ui.panelLoadScreen = Obj("PanelLoadScreen", canvas);
		Label("LoadScreen", ui.panelLoadScreen, "LOADING");
	}
}
