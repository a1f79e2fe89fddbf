/*
 * Each test starts as a player would: the constructor closes any open interstitial, resets the
 * engine and the Game fields below, then starts the program on its own temp save file; Dispose
 * resets again and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example as a player does, on a fresh save file; the engine and Game keep static state.
public abstract class Play : IDisposable {
	protected readonly string prefs = Path.GetTempFileName();

	protected Play () {
		Appodeal.closeInterstitial();
		Engine.Reset();
		Game.isBackFromMission = Game.is_gold = false;
		Game.selected_unit = null;
		Game.current_tower = Game.TypeTower.LAV;
		Game.current_reserch = Game.TypeReserch.ARMOR;
		Game.button_reserch_level = Game.reserch_cost = 0;
		Start();
	}

	/// <summary>
	/// Can be called again to restart on the same save file; the path is set first so the program
	/// reads that file.
	/// </summary>
	protected void Start () {
		PlayerPrefs.path = prefs;
		Program.Start();
	}

	public void Dispose () {
		Engine.Reset();
		File.Delete(prefs);
	}

	/// <summary>
	/// Runs each command in order and joins their outputs.
	/// </summary>
	protected static string Do (params string[] commands) { return string.Concat(commands.Select(Program.Do)); }
	protected static GameObject Find (string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
	protected static string Text (string name) { return Find(name).GetComponent<Text>().text; }
	protected static T One<T> () where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	// Starts level 1 with the given opened level.
	protected static void Level (int opened = 0) {
		Game.opening_level = opened;
		Do("click Play", "click Mission1", "wait 0.1");
	}
}
