/*
 * Drives the main menu through the same Play helpers. The tests click panels and research buttons
 * by name and check which objects exist, label texts, button colours, and the static Game fields
 * for stars, gold and research levels. Tests that never enter a level start with 10 stars, and the
 * expected star counts below are worked from that.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTest : Play {
	static bool Shown (string name) { return Find(name) != null; }
	static Color Aura (string name) { return Find(name).GetComponent<Image>().color; }

	[Fact]
	public void ProgressOutlivesTheSceneAndTheProgram () {
		Do("click Research", "click ARMOR1", "click Upgrade", "click Back");
		Level(opened: 2);
		Assert.Equal("GOLD: 15000", Text("Gold"));
		Game.gold = 3;
		Do("click Menu", "click BackToMenu", "ad close", "quit");
		// After quitting, the statics are zeroed, so Start has to read everything back from saved
		// preferences. Gold comes back as 15000, not the 3 set in the level.
		Engine.Quit();
		Game.stars = Game.opening_level = 0;
		Start();
		Assert.Equal(5, Game.stars);
		Assert.Equal(2, Game.opening_level);
		Assert.Equal(1, Game.GetCurrentLvlFromResearchKey("LAVARMOR"));
		Assert.Equal(15000, Game.gold);
	}

	[Fact]
	public void OnePanelAtATime () {
		Assert.Equal("Version: 1.0", Text("Version"));
		Do("click Play");
		Assert.True(Shown("Mission1") && !Shown("Play") && !Shown("Mission3"));
		Do("click Next");
		Assert.True(Shown("Mission3") && !Shown("Mission1"));
		Do("click Previous", "click Back");
		Assert.True(Shown("Play") && !Shown("Mission1"));
		Do("click Research");
		Assert.True(Shown("Upgrade") && !Shown("Play"));
		Do("click Back", "click Exit");
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void ComingBackFromALevelOpensTheMissions () {
		Level();
		Do("click Menu", "click BackToMenu", "ad close");
		Assert.True(Shown("Mission1") && !Shown("Play"));
		Do("click Mission1", "wait 0.1");
		Assert.NotNull(One<GameUI>());
	}

	[Fact]
	public void AnOpenedMissionLoadsItsScene () {
		// With one level opened, Mission2 loads while Mission3 is reported locked.
		Game.opening_level = 1;
		string output = Do("click Play", "click Next", "click Mission3", "click Previous", "click Mission2");
		Assert.Contains("Mission3 is locked", output);
		Assert.Equal("LEVEL 2\n\nLOADING", Text("LoadingText"));
		Assert.NotEmpty(System.IO.File.ReadAllText(prefs)); // Loading saved
		Do("wait 0.1");
		Assert.Equal(2, Game.current_scene);
		Assert.NotNull(One<GameUI>());
	}

	[Fact]
	public void ResearchShowsTheTowerScaledByItsLevels () {
		Do("click Research", "click T90", "click DAMAGE1", "click Upgrade", "click DAMAGE2");
		Assert.True(Shown("PictureT90") && !Shown("PictureLAV"));
		// The expected colours are green for the bought DAMAGE1, yellow for the last-clicked
		// DAMAGE2, and red for the locked DAMAGE3. One purchase leaves 5 of the 10 stars.
		Assert.Equal("132 (144)", Text("Damage"));
		Assert.Equal("2.00", Text("Rate"));
		Assert.Equal(Color.green, Aura("DAMAGE1"));
		Assert.Equal(Color.yellow, Aura("DAMAGE2"));
		Assert.Equal(Color.red, Aura("DAMAGE3"));
		Assert.True(Shown("DAMAGE3Lock") && !Shown("DAMAGE2Lock"));
		Assert.Equal(5, Game.stars);
	}

	[Fact]
	public void UpgradeBuysOnlyTheNextLevelForEnoughStars () {
		// ARMOR2 cannot be bought before ARMOR1, so no stars are taken. Later, 4 stars fall short
		// of the 5 that one level costs.
		Do("click Research", "click ARMOR2", "click Upgrade");
		Assert.Equal(0, Game.GetCurrentLvlFromResearchKey("LAVARMOR"));
		Assert.Equal(10, Game.stars);
		Game.stars = 4;
		Do("click ARMOR1", "click Upgrade");
		Assert.Equal(0, Game.GetCurrentLvlFromResearchKey("LAVARMOR"));
		Assert.True(Shown("NotEnoughStars"));
		Assert.Equal(4, Game.stars);
	}

	[Fact]
	public void All5RaisesEveryResearchOfTheTower () {
		// ALL5 costs all 20 stars and raises each of the five MAMONT researches along with itself.
		Game.stars = 20;
		Do("click Research", "click MAMONT", "click ALL5", "click Upgrade");
		foreach (string r in new[] { "ARMOR", "HEALTH", "RADIUS", "RATE", "DAMAGE", "ALL5" })
			Assert.Equal(1, Game.GetCurrentLvlFromResearchKey("MAMONT" + r));
		Assert.Equal(0, Game.GetCurrentLvlFromResearchKey("LAVARMOR"));
		Assert.Equal(0, Game.stars);
		Assert.Equal(Color.green, Aura("ALL5"));
	}

	[Fact]
	public void ResetRefundsEightyPercentOfTheStarsEarned () {
		Game.stars_drive = 25;
		// The reset sets stars to 80% of stars_drive, 0.8 × 25 = 20, instead of adding it to the 5
		// stars left after the purchase.
		Do("click Research", "click RATE1", "click Upgrade", "click Reset", "click Yes");
		Assert.Equal(0, Game.GetCurrentLvlFromResearchKey("LAVRATE"));
		Assert.Equal(20, Game.stars);
		Assert.False(Shown("Yes"));
	}

	[Fact]
	public void AnAdClickPaysStarsAndCountsDown () {
		Game.stars = 0;
		Do("click Research", "click HEALTH1", "click Upgrade", "click FreeStars");
		Assert.True(Appodeal.interstitialOpen);
		Assert.Equal(0, Game.stars);
		Do("wait 2");
		Assert.Equal("27", Text("AdTimer"));
		Do("ad click");
		Assert.Equal(10, Game.stars);
		// The ad click pays 10 stars. A second request during the countdown opens no interstitial.
		Assert.Equal(20, Game.stars_drive);
		Assert.False(Appodeal.interstitialOpen);
		Do("click Upgrade", "click HEALTH2", "click Upgrade", "click FreeStars");
		Assert.False(Appodeal.interstitialOpen);
	}

	[Fact]
	public void MusicPlaysTracksBackToBackUntilTurnedOff () {
		AudioSource music = Find("Music").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Do("wait 8");
		Assert.True(music.isPlaying);
		Do("click Music");
		Assert.False(music.isPlaying);
		Assert.Equal("MusicOff", Find("Music").GetComponent<Image>().sprite.name);
		Do("wait 1", "click Music", "wait 0.1");
		Assert.True(music.isPlaying);
		Assert.Equal("MusicOn", Find("Music").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void TheButtonColourStepsEveryInterval () {
		Button play = Find("Play").GetComponent<Button>();
		// The colour is still white at 0.9 s, turns red by 1.1 s, and is yellow a second later.
		Do("wait 0.9");
		Assert.Equal(Color.white, play.colors.normalColor);
		Do("wait 0.2");
		Assert.Equal(Color.red, play.colors.normalColor);
		Do("wait 1");
		Assert.Equal(Color.yellow, play.colors.normalColor);
	}
}
