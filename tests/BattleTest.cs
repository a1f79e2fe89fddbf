/*
 * Plays one level at a time through the Play base class. Each test calls Level, drives the level
 * with "click", "wait" and "ad" commands through Do, and checks labels read with Text, objects
 * looked up with Find or One, and static state such as Game.gold, Game.stars and Time.timeScale.
 * Waits add up from the level start, so each assertion depends on the level's spawn schedule and
 * on every step before it.
 */
using System.Linq;
using System.Reflection;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

public class BattleTest : Play {
	/// <summary>
	/// Reads the private current_health field by reflection. The cast needs the field to be a
	/// float, and if the field is renamed, GetField returns null and the call throws.
	/// </summary>
	static float Health (AI ai) { return (float)typeof(AI).GetField("current_health", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ai); }
	static GameObject[] Enemies () { return GameObject.FindGameObjectsWithTag("enemy"); }
	static HeadquatersAI HQ () { return One<HeadquatersAI>(); }

	/// <summary>
	/// Clicks the platform and then the tower's button, for example TowerLAV. Returns the TowerAI
	/// of the spawned copy, or null when no copy named like LAV(Clone) exists because the purchase
	/// was refused.
	/// </summary>
	static TowerAI Build (string platform, string tower) {
		Do("click " + platform, "click Tower" + tower);
		return Find(tower + "(Clone)")?.GetComponent<TowerAI>();
	}

	[Fact]
	public void WavesSpawnAfterTheirWaitWithThePortal () {
		Level();
		Assert.Equal("WAVE: 1/2", Text("Wave"));
		Assert.Null(Find("Portal"));
		// Times add up from the start: the portal is open at 3.5 s, and at 6.1 s it has closed
		// with one enemy out. Four enemies are out at 14.1 s, and spawning ends between 30.6 s and
		// 31.6 s.
		Do("wait 3.5");
		Assert.NotNull(Find("Portal"));
		Assert.Empty(Enemies());
		Do("wait 2.6");
		Assert.Null(Find("Portal"));
		Assert.Single(Enemies());
		Do("wait 8");
		Assert.Equal(4, Enemies().Length);
		Assert.Equal("WAVE: 2/2", Text("Wave"));
		Do("wait 16.5");
		Assert.False(One<SpawnManager>().endSpawn);
		Do("wait 1");
		Assert.True(One<SpawnManager>().endSpawn);
	}

	[Fact]
	public void EnemiesFollowTheRouteAndDamageTheBase () {
		Level();
		Do("wait 11.3");
		Vector3 p = Enemies().First().transform.position;
		Assert.Equal(-6f, p.x, 1);
		Assert.InRange(p.y, 1f, 3f);
		Do("wait 13");
		Assert.Equal("BASE: 100%", Text("Base"));
		Do("wait 2");
		Assert.Equal("BASE: 85%", Text("Base"));
		Do("wait 2");
		Assert.True(HQ().smallSmoke.isPlaying);
	}

	[Fact]
	public void EnemiesShootTowersAndKilledOnesPayGold () {
		Level();
		TowerAI lav = Build("Platform3", "LAV");
		Do("wait 22");
		Assert.True(Health(lav) < lav.health);
		Assert.True(Game.gold > 13000);
		Assert.Equal("BASE: 100%", Text("Base"));
	}

	[Fact]
	public void APlatformTakesTheChosenTowerForItsCost () {
		Level();
		Game.SetCurrentLvlFromResearchKey("LAVRADIUS", 2);
		Do("click Platform2");
		Assert.Equal(Color.green, Find("Platform2").GetComponent<SpriteRenderer>().color);
		TowerAI lav = Build("Platform2", "LAV");
		Assert.Null(Find("Platform2"));
		Assert.Equal(-4f, lav.transform.position.x);
		Assert.Equal("GOLD: 13000", Text("Gold"));
		Assert.Contains("sounds: placed", Do("show"));
		Assert.Equal(3.6f, lav.max_attack_distance, 3);
		Do("click LAV(Clone)", "wait 0.5");
		// The range marker is scaled to 1.8, half the 3.6 attack distance asserted above, and it
		// is gone by 1.1 s after the click.
		Assert.Equal(1.8f, Find("Range").transform.localScale.x, 3);
		Do("wait 0.6");
		Assert.Null(Find("Range"));
		lav.SetDamage(1e6f);
		Do("wait 0.1");
		Assert.Null(Find("LAV(Clone)"));
		Assert.Equal(-4f, Find("Platform(Clone)").transform.position.x);
	}

	[Fact]
	public void ATowerTooDearIsRefused () {
		Level();
		Game.gold = 1999;
		Assert.Null(Build("Platform1", "LAV"));
		Assert.Equal(1999, Game.gold);
		Assert.Contains("sounds: error", Do("show"));
		Assert.NotNull(Find("Platform1"));
	}

	[Theory]
	[InlineData("Bullet", 60, 1)]
	[InlineData("Bullet", 40, 15)]
	[InlineData("Bullet", 20, 40)]
	[InlineData("Rocket", 10, 100)]
	[InlineData("Rocket", 0, 50)]
	[InlineData("Whizbang", 30, 35)]
	[InlineData("Ammo", 10, 45)]
	public void EachAmmoHasItsArmorRule (string kind, float armor, float damage) {
		Level();
		// Time is frozen while the target's armor and the shot's damage are set, so nothing moves
		// or hits before both are in place.
		Time.timeScale = 0;
		GameObject target = Object.Instantiate(One<Game>().prefabMamont, new Vector3(0, 5, 0), Quaternion.identity);
		target.GetComponent<AI>().armor = armor;
		GameObject ammo = Shot(kind, new Vector3(0, 4, 0));
		ammo.GetComponent<AmmoAI>().SetDamage(50);
		Time.timeScale = 1;
		Do("wait 0.3");
		// Each row gives the health lost to 50 damage at that armor, out of the target's 2500. For
		// example, a bullet against armor 40 takes 15, leaving 2485, and the shot must be gone
		// after the hit.
		Assert.Equal(2500 - damage, Health(target.GetComponent<AI>()), 2);
		Assert.False(ammo);
	}

	/// <summary>
	/// Takes the ammo prefab named kind from the LAV, T90 and Mamont prefabs, and throws if none
	/// matches. For "Ammo" it instead builds an inactive template with a plain AmmoAI; only the
	/// copy is switched on.
	/// </summary>
	static GameObject Shot (string kind, Vector3 at) {
		Game game = One<Game>();
		GameObject prefab = kind == "Ammo" ? null : new[] { game.prefabLAV, game.prefabT90, game.prefabMamont }
			.Select(t => t.GetComponent<AI>().ammo).First(a => a.name == kind);
		if (!prefab) {
			prefab = new GameObject("Ammo");
			prefab.SetActive(false);
			prefab.AddComponent<AmmoAI>().smallExplosion = new GameObject("SmallExplosion");
		}
		GameObject shot = Object.Instantiate(prefab, at, Quaternion.identity);
		shot.SetActive(true);
		AmmoAI a = shot.GetComponent<AmmoAI>();
		a.target_tag = "tower";
		// Sets one bit per layer index, so the shot hits the tower and obstacle layers.
		a.target_mask = (1 << global::Build.towersLayer) | (1 << global::Build.obstaclesLayer);
		return shot;
	}

	[Theory]
	[InlineData("Bullet", "Brick", true)]
	[InlineData("Rocket", "Brick", false)]
	[InlineData("Whizbang", "Brick", false)]
	[InlineData("Whizbang", "Rock", true)]
	public void BricksStopBulletsAndBreakUnderShellsRocksAbsorb (string kind, string obstacle, bool stays) {
		Level();
		GameObject shot = Shot(kind, Find(obstacle).transform.position - new Vector3(0, 1, 0));
		Do("wait 0.3");
		Assert.False(shot);
		Assert.Equal(stays, (bool)Find(obstacle));
	}

	[Fact]
	public void AShotLooksAlongItsOwnCourse () {
		Level();
		Vector3 brick = Find("Brick").transform.position;
		GameObject target = Object.Instantiate(One<Game>().prefabMamont, brick + new Vector3(1, -0.35f, 0), Quaternion.identity);
		GameObject shot = Shot("Bullet", brick + new Vector3(-1, -0.35f, 0));
		// Turning -90 degrees about z maps local up (0, 1) to (1, 0), so the shot points at the
		// target two units to its right. The shot and the target both sit 0.35 below the brick's
		// centre.
		shot.transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
		Do("wait 0.3");
		Assert.False(shot);
		Assert.True(Health(target.GetComponent<AI>()) < 2500);
	}

	[Fact]
	public void DamageSmokesAndDeathExplodes () {
		Level();
		TowerAI t = Build("Platform5", "T90");
		Do("wait 0.1");
		// Damage adds up to 500, 600, 1100 and then 2100. White smoke has started by 600, nuclear
		// smoke by 1100, and 2100 kills the tower.
		t.SetDamage(500);
		Assert.False(t.smog_white.isPlaying);
		t.SetDamage(100);
		Assert.True(t.smog_white.isPlaying);
		Assert.False(t.smog_nuclear.isPlaying);
		t.SetDamage(500);
		Assert.True(t.smog_nuclear.isPlaying);
		t.SetDamage(1000);
		GameObject explosion = t.destroy_sprite;
		Do("wait 0.1");
		Assert.False(t);
		Assert.True(explosion.activeSelf && explosion);
		Do("wait 1");
		Assert.False(explosion);
	}

	[Fact]
	public void TowersTurnAndFireAtTheNearestEnemyInRange () {
		Level();
		TowerAI lav = Build("Platform3", "LAV");
		Do("wait 15.5");
		AI enemy = Enemies().Select(e => e.GetComponent<AI>()).OrderBy(e => Vector2.Distance(e.transform.position, lav.transform.position)).First();
		Vector3 to = enemy.transform.position - lav.transform.position, aim = lav.turret.transform.TransformDirection(new Vector3(0, 1, 0));
		Assert.InRange(Vector2.Distance(to, Vector3.zero), 0, 3);
		// aim is a unit vector, so a dot product of at least 0.95 times the distance puts the
		// turret within about 18 degrees of the enemy, since acos 0.95 is about 18.2.
		Assert.InRange(aim.x * to.x + aim.y * to.y, 0.95f * Vector2.Distance(to, Vector3.zero), 3);
		Assert.True(Health(enemy) < enemy.health);
	}

	[Theory]
	[InlineData(0, "Platform3", "MAMONT_D", 3, "YOUR HQ 100%\nYOUR REWARD: 3 STARS")]
	[InlineData(0, "Platform4", "T90", 1, "YOUR HQ 10%\nYOUR REWARD: 1 STARS")]
	[InlineData(1, "Platform3", "MAMONT_D", 0, "")]
	public void AWinPaysStarsOnlyForTheNextUnopenedLevel (int opened, string platform, string tower, int stars, string reward) {
		Level(opened);
		Build(platform, tower);
		Do("wait 70");
		Assert.Equal("WIN", Text("Result"));
		Assert.Equal(reward, Text("Reward"));
		Assert.Equal(10 + stars, Game.stars);
		Assert.Equal(1, Game.opening_level);
		Assert.Equal(0, Time.timeScale);
		Do("click Speed");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheBaseFallsAfterThreeDetonations () {
		Level();
		Do("wait 60");
		Assert.Equal("DEFEAT", Text("Result"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, HQ().current_health);
		HQ().SetDamage(5000);
		Assert.Equal(0, HQ().current_health);
		Assert.Equal(0, Game.opening_level);
		Do("click Restart", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("BASE: 100%", Text("Base"));
	}

	[Fact]
	public void SpeedPauseAndMenu () {
		Level();
		Do("click Speed");
		Assert.Equal("x2", Text("TimeScale"));
		Do("click Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("PlayIcon") && !Find("PauseIcon"));
		Do("click Pause");
		// Unpausing restores the doubled speed chosen before the pause, and so does leaving the
		// menu.
		Assert.Equal(2, Time.timeScale);
		Do("click Menu");
		Assert.Equal(0, Time.timeScale);
		Do("click Continue");
		Assert.Equal(2, Time.timeScale);
	}

	[Fact]
	public void FreeGoldForAnAdAndBackToTheMenu () {
		Level();
		Do("click FreeGold", "wait 1");
		Assert.Equal("28", Text("AdTimer"));
		Do("ad click");
		Assert.Equal(22000, Game.gold);
		Assert.False(Game.is_gold);
		Do("click FreeGold");
		Assert.False(Appodeal.interstitialOpen);
		Do("click Menu", "click BackToMenu");
		Assert.Equal("LOADING", Text("LoadScreen"));
		Assert.True(Appodeal.interstitialOpen);
		Do("ad close");
		Assert.NotNull(Find("Mission1"));
		Assert.Equal(1, Time.timeScale);
	}
}
