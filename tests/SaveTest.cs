/*
 * Checks that saved keys and values never appear as plain text in the prefs file, and that
 * Game.Load restores them or returns defaults.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTest : Play {
	[Fact]
	public void ValuesAreSavedEncryptedAndReadBack () {
		Game.Save("STARS", "42");
		PlayerPrefs.Save();
		string file = File.ReadAllText(prefs);
		Assert.DoesNotContain("STARS", file);
		Assert.DoesNotContain("42", file);
		PlayerPrefs.path = prefs;
		Assert.Equal(42, Game.Load("STARS", 0));
		Assert.Equal(7, Game.Load("NEVER", 7));
		Assert.Equal(string.Empty, Game.Load("NEVER"));
	}
}
