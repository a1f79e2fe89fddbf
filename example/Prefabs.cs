/*
 * Builds the Game object, with one prefab for each tower type plus a platform prefab, and builds
 * the enemy prefabs that the levels request. Tower and Enemy share Unit for the collider, sprite,
 * stats, turret and effects. Each side fires an Ammo prefab aimed at the other side's tag and
 * layers, and Engine.Prefab takes every finished tree out of the scene.
 */
using UnityEngine;
using static Build;

// The prefabs, which stay out of the scene until Instantiate copies them, and Game, which holds
// the towers' and the platform's.
public static class Prefabs {
	public static Game CreateGame () {
		Game game = Obj("Game").AddComponent<Game>();
		// This is a bit mask over layer numbers: with enemies on layer 9 and obstacles on layer 10
		// it is 512 + 1024 = 1536, so tower ammo targets enemies and obstacles.
		int enemies = (1 << enemiesLayer) | (1 << obstaclesLayer);
		game.prefabLAV = Tower(Game.TypeTower.LAV, 2000, 800, 10, 70, 3f, 120, Ammo<BulletAI>("Bullet", "enemy", enemies, 12));
		game.prefabT90 = Tower(Game.TypeTower.T90, 4000, 1500, 40, 120, 3.5f, 30, Ammo<WhizbangAI>("Whizbang", "enemy", enemies, 10));
		game.prefabMamont = Tower(Game.TypeTower.MAMONT, 6000, 2500, 50, 200, 3.5f, 20, Ammo<RocketAI>("Rocket", "enemy", enemies, 8));
		game.prefabMamontD = Tower(Game.TypeTower.MAMONT_D, 8000, 3000, 60, 150, 4f, 40, Ammo<RocketAI>("Rocket", "enemy", enemies, 8));
		game.prefabBuratino = Tower(Game.TypeTower.BURATINO, 12000, 2000, 30, 400, 5f, 12, Ammo<WhizbangAI>("Whizbang", "enemy", enemies, 10));
		// The platform prefab reuses Platform, which the levels also call directly to place live
		// platforms.
		game.prefabPlatform = Engine.Prefab(Platform("Platform", null, 0, 0));
		return game;
	}

	public static GameObject Platform (string name, GameObject parent, float x, float y) {
		GameObject g = Obj(name, parent, x, y);
		g.AddComponent<SpriteRenderer>();
		// Layer 0 is in none of the target masks built here, so no unit or ammo targets a
		// platform.
		Collider(g, 0, 0.5f);
		g.AddComponent<PlatformAI>();
		return g;
	}

	static GameObject Tower (Game.TypeTower type, int cost, float health, float armor, float damage, float range, float rate, GameObject ammo) {
		GameObject g = Obj(type.ToString());
		g.tag = "tower";
		TowerAI t = Unit(g.AddComponent<TowerAI>(), towersLayer, health, armor, damage, range, rate, ammo);
		t.type_tower = type;
		t.cost = cost;
		t.radius_range = Obj("Range", g);
		t.target_mask = (1 << enemiesLayer) | (1 << obstaclesLayer);
		return Engine.Prefab(g);
	}

	/// <summary>
	/// T picks the ammo component. Enemies aim at the tower tag and at the tower and obstacle
	/// layers, and every enemy gets a cost_destroy of 100.
	/// </summary>
	public static GameObject Enemy<T> (string name, float health, float armor, float damage, float range, float rate, float speed, float damage_to_hq, string ammo) where T : AmmoAI, new() {
		GameObject g = Obj(name);
		g.tag = "enemy";
		int towers = (1 << towersLayer) | (1 << obstaclesLayer);
		EnemiesAI e = Unit(g.AddComponent<EnemiesAI>(), enemiesLayer, health, armor, damage, range, rate, Ammo<T>(ammo, "tower", towers, 10));
		e.speed_move = speed;
		e.damage_to_hq = damage_to_hq;
		e.cost_destroy = 100;
		e.target_mask = towers;
		return Engine.Prefab(g);
	}

	/// <summary>
	/// Fills the fields that towers and enemies share through AI. The gun end is placed 0.5 up from
	/// the turret's origin.
	/// </summary>
	static T Unit<T> (T ai, int layer, float health, float armor, float damage, float range, float rate, GameObject ammo) where T : AI {
		Collider(ai.gameObject, layer, 0.4f);
		ai.gameObject.AddComponent<SpriteRenderer>();
		ai.health = health;
		ai.armor = armor;
		ai.damage = damage;
		ai.max_attack_distance = range;
		ai.shots_per_minute = rate;
		ai.ammo = ammo;
		ai.turret = Obj("Turret", ai.gameObject);
		ai.gun_berel_end = Obj("GunEnd", ai.turret, 0, 0.5f);
		ai.destroy_sprite = Obj("Explosion", ai.gameObject);
		ai.smog_white = Particles("WhiteSmoke", ai.gameObject);
		ai.smog_nuclear = Particles("NuclearSmoke", ai.gameObject);
		ai.shotClip = Clip("shot", 0.3f);
		return ai;
	}

	static GameObject Ammo<T> (string name, string target_tag, int mask, float speed) where T : AmmoAI, new() {
		GameObject g = Obj(name);
		T a = g.AddComponent<T>();
		a.target_tag = target_tag;
		a.target_mask = mask;
		a.speed_move = speed;
		a.smallExplosion = Obj("SmallExplosion", g);
		// Rocket and whizbang ammo also get a brick-destroy effect and a detonation clip; bullet
		// ammo gets only the small explosion.
		if (a is RocketAI r) {
			r.brickDestroy = Particles("BrickDestroy", g, 0.5f);
			r.clipDetonate = Clip("detonate", 0.5f);
		}
		if (a is WhizbangAI w) {
			w.brickDestroy = Particles("BrickDestroy", g, 0.5f);
			w.clipDetonate = Clip("detonate", 0.5f);
		}
		return Engine.Prefab(g);
	}
}
