/*
 * Runs the game as a console program. It registers builders for scenes 0 to 3, loads the menu,
 * then reads commands line by line and answers each one with text. Do parses a command, Click
 * finds and presses a live object by name, and Settle advances two frames so the result can show.
 * Show prints the visible texts, coloured images, playing sounds, units and clickable names.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the scenes, loads scene 0, runs the frame loop and takes typed commands.
public static class Program {
	public const string help = "commands: click NAME, wait SECONDS, show, ad click, ad close, quit";

	public static void Main () {
		Start();
		Console.WriteLine(help);
		Console.Write(Do("show"));
		// The loop ends at end of input, or once the quit command has set Engine.quitting through
		// Application.Quit.
		for (string line; !Engine.quitting && (line = Console.ReadLine()) != null;) Console.Write(Do(line));
		Engine.Quit(); // OnDisable runs, so Game saves
	}

	public static void Start () {
		Engine.RegisterScene(0, MenuScene.Build);
		for (int i = 1; i <= 3; i++) {
			// Each lambda gets its own copy of the level, because all iterations share the loop
			// variable i.
			int level = i;
			Engine.RegisterScene(level, () => LevelScene.Build(level));
		}
		Engine.LoadScene(0);
		Engine.Frame();
	}

	public static string Do (string line) {
		var o = new StringWriter();
		// The line splits at the first space only, so a name with spaces stays whole: "click Tower
		// LAV" gives click and "Tower LAV".
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0]) {
		case "click":
			Click(arg, o);
			Settle();
			break;
		case "wait":
			// The number is parsed with the invariant culture, so 1.5 means one and a half seconds
			// in every locale; text that is not a number throws.
			Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		case "show":
			Show(o);
			break;
		case "ad":
			if (arg == "click") Appodeal.clickInterstitial();
			else Appodeal.closeInterstitial();
			Settle();
			break;
		case "quit":
			Application.Quit();
			break;
		case "":
			break;
		default:
			o.WriteLine(help);
			break;
		}
		return o.ToString();
	}

	// Two frames pass after a click, so what it opened has started and updated once.
	static void Settle () {
		Engine.Frame();
		Engine.Frame();
	}

	// A button by its object's name, invoked only while interactable; else OnMouseDown of a world object.
	static void Click (string name, TextWriter o) {
		// Only active objects count, and the first one with that name that has a Button or an
		// OnMouseDown handler is chosen.
		GameObject g = Engine.Live().FirstOrDefault(x => x.name == name && (x.GetComponent<Button>() || Engine.Handles(x, "OnMouseDown")));
		Button b = g ? g.GetComponent<Button>() : null;
		if (!g) o.WriteLine("nothing called " + name + " can be clicked now");
		else if (!b) g.SendMessage("OnMouseDown");
		else if (b.interactable) b.onClick.Invoke();
		else o.WriteLine(name + " is locked");
	}

	static void Show (TextWriter o) {
		var live = Engine.Live();
		foreach (Text t in live.Select(g => g.GetComponent<Text>()).Where(t => t))
			o.WriteLine("{0}: {1}", t.gameObject.name, t.text.Replace("\n", " "));
		var colours = live.Select(g => g.GetComponent<Image>()).Where(i => i && i.enabled && (i.sprite || !i.color.Equals(Color.white)))
			.Select(i => i.gameObject.name + " " + (i.sprite ? i.sprite.name : i.color.ToString()))
			.Concat(live.Select(g => g.GetComponent<Button>()).Where(b => b && !b.colors.normalColor.Equals(Color.white))
				.Select(b => b.gameObject.name + " " + b.colors.normalColor));
		o.WriteLine("colours: " + string.Join(", ", colours));
		o.WriteLine("sounds: " + string.Join(", ", live.Select(g => g.GetComponent<AudioSource>()).Where(a => a && a.isPlaying).Select(a => a.clip.name)));
		var units = live.Where(g => g.tag == "tower" || g.tag == "enemy").Select(g => g.name + " " + g.transform.position);
		o.WriteLine("units: " + string.Join(", ", units));
		// A button counts only while it is interactable; any other object counts if it handles
		// OnMouseDown.
		var clickable = live.Where(g => g.GetComponent<Button>() ? g.GetComponent<Button>().interactable : Engine.Handles(g, "OnMouseDown"));
		o.WriteLine("clickable: " + string.Join(", ", clickable.Select(g => g.name).Distinct()));
		if (Appodeal.interstitialOpen) o.WriteLine("ad: an interstitial is open (ad click, ad close)");
	}
}
