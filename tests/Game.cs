using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's host on a fresh engine, driven by the commands a user types; returns what they printed
public class Game
{
	readonly StringWriter output = new StringWriter();
	readonly Host host;

	public Game(string scene = "GameScene", string prefsFile = null)
	{
		host = new Host(output);
		// A null file keeps PlayerPrefs in memory only.
		host.Start(scene, prefsFile);
	}

	public string Do(params string[] commands)
	{
		// Only what this call printed is returned.
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands) host.Do(command);
		string printed = output.ToString().Substring(start);
		// Any printed "exception" fails the calling test.
		Assert.DoesNotContain("exception", printed);
		return printed;
	}

	// runs the game a tenth of a second at a time until done (given what it printed meanwhile), for at most two
	// minutes; returns what it printed
	string WaitFor(Func<string, bool> done, string failure)
	{
		string printed = "";
		for (int waited = 0; !done(printed); waited++)
		{
			// 1200 steps of 0.1 s make the two minutes.
			Assert.True(waited < 1200, failure);
			printed += Do("wait 0.1");
		}
		return printed;
	}

	// waits until the game prints the text (or shows it on the screen)
	public string Until(string text, bool onScreen = false)
	{
		// With onScreen each step also prints a screen; that printout is checked but not added to
		// the result.
		return WaitFor(printed => (onScreen ? Do("screen") : printed).Contains(text), "not seen: " + text);
	}

	// from the main menu to a run under way, the player on the minus wall
	public string StartRun() { return Do("click PLAY", "wait 1", "tap", "wait 3"); }

	// over to the plus wall, where the electro obstacles and the hazards are, until the game is over
	public string Die() { return Do("key space") + Until("plays dieSound") + Do("wait 1.5"); }

	// over to the plus wall once a module of that name is the next above the player
	public string FlipBelow(string module)
	{
		WallSpawnScript walls = Find<WallSpawnScript>("_Level_Nodes");
		Transform player = Find<Transform>("Player");
		// A module 25 to 55 units above the player; the t check skips destroyed walls.
		WaitFor(printed => walls.walls.Exists(t => t && t.name.StartsWith(module) && t.position.y > player.position.y + 25 && t.position.y < player.position.y + 55), "no " + module + " came");
		return Do("key space");
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
