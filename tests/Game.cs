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
		host.Start(scene, prefsFile);
	}

	public string Do(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands) host.Do(command);
		string printed = output.ToString().Substring(start);
		Assert.DoesNotContain("exception", printed);
		return printed;
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
