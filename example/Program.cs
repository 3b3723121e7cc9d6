/*
 * Turns text commands into engine input and prints the results. Main picks a start scene and a
 * PlayerPrefs file from the arguments. Start resets the engine, loads the scene and runs one
 * frame. Do maps each line to a key press, touches, a GUI tap, keyboard text or a timed run, and
 * most of these are followed by a frame so scripts see the input. The click and screen commands
 * search and print the GUI lists left by the last pass, filtered by visible.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// Plays the host: registers the scenes, loads the first, and runs frames from the commands read, one a line
public class Host
{
	readonly TextWriter output;

	public Host(TextWriter output)
	{
		this.output = output;
		// Engine messages such as sounds, level loads and exceptions go to the same writer, so
		// they interleave in order with the replies to commands.
		Engine.output = output.WriteLine;
	}

	public static void Main(string[] args)
	{
		string scene = "intro", prefs = "playerprefs.txt";
		// Any argument other than --prefs and its value becomes the scene, so the last one wins;
		// e.g. "--prefs p.txt menu" loads menu with prefs from p.txt, and a trailing --prefs with
		// no value becomes the scene name.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else scene = args[i];
		}
		Host host = new Host(System.Console.Out);
		host.Start(scene, prefs);
		string line;
		while (!Engine.stopped && (line = System.Console.ReadLine()) != null) host.Do(line);
		// Returns at once if the game already stopped the engine; otherwise, at end of input, it
		// sends OnApplicationQuit and writes PlayerPrefs.
		Engine.Stop();
	}

	// a fresh engine with the scenes, PlayerPrefs read from the file (none: kept in memory only)
	public void Start(string scene, string prefsFile)
	{
		// Reset must come first, because it empties PlayerPrefs and the scene list, which would
		// wipe a file opened or scenes registered before it.
		Engine.Reset();
		if (prefsFile != null) PlayerPrefs.Open(prefsFile);
		Scenes.Register();
		Engine.Start(scene);
		// Engine.Start only builds and wakes the scene; this frame sends Start and fills the GUI
		// lists that the screen command prints.
		Engine.Frame();
	}

	static bool visible(GUI.Shown s)
	{
		// Vertical position is not checked; e.g. if Screen.width is 480, a rect at x -100 with
		// width 50 ends at -50 and counts as hidden.
		return s.alpha > 0 && s.rect.width > 0 && s.rect.x + s.rect.width > 0 && s.rect.x < Screen.width;
	}

	public void Do(string line)
	{
		// Splitting only at the first space keeps inner spaces in the rest, as "click PLAY AGAIN"
		// needs.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		float x, y;
		switch (words[0])
		{
			case "":
				break;
			case "wait":
				// Runs Math.Round(x / Time.deltaTime) frames; the invariant culture makes "0.5"
				// parse the same on every locale.
				if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out x)) Engine.Run(x);
				else output.WriteLine("not a number: " + rest);
				break;
			case "key":
				// An unknown key is reported, but the frame still runs.
				if (!Input.Press(rest)) output.WriteLine("no such key: " + rest);
				Engine.Frame();
				break;
			case "tap":
				// Each phase needs its own frame, because Input.next clears the touch after every
				// frame.
				touch(TouchPhase.Began, 0);
				touch(TouchPhase.Ended, 0);
				break;
			case "swipe":
				touch(TouchPhase.Began, 0);
				touch(TouchPhase.Moved, Screen.height / 5f);
				touch(TouchPhase.Ended, Screen.height / 5f);
				break;
			case "click":
				string[] xy = rest.Split(' ');
				if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
					GUI.Tap(x, y);
				else
				{
					// The last label drawn with that text wins, and the tap goes to its centre;
					// e.g. a rect at (100, 200) sized 80 by 40 is tapped at (140, 220).
					GUI.Shown label = GUI.labels.LastOrDefault(s => s.text == rest && visible(s));
					// The break skips the frame, so nothing runs.
					if (label == null) { output.WriteLine("no label: " + rest); break; }
					GUI.Tap(label.rect.x + label.rect.width / 2, label.rect.y + label.rect.height / 2);
				}
				// GUI.Tap only stores the point; the OnGUI pass of this frame consumes it.
				Engine.Frame();
				break;
			case "type":
				if (!Engine.Type(rest)) output.WriteLine("no keyboard open");
				Engine.Frame();
				break;
			case "screen":
				// Reads the last GUI pass as it stands, so no frame runs.
				output.WriteLine("scene " + Application.loadedLevelName);
				shown("texture", GUI.textures);
				shown("label", GUI.labels);
				// Unlike labels and textures, scrollbars are printed without removing duplicates.
				foreach (GUI.Shown s in GUI.scrollbars.Where(visible))
					output.WriteLine("scrollbar " + s.text + " at " + s.rect);
				break;
			case "prefs":
				foreach (string pref in PlayerPrefs.Lines()) output.WriteLine(pref);
				break;
			default:
				output.WriteLine("unknown command: " + words[0] + " (wait, key, tap, swipe, click, type, screen, prefs)");
				break;
		}
	}

	// the visible labels or textures of the last GUI pass, each once
	void shown(string kind, List<GUI.Shown> drawn)
	{
		// Items are grouped by text plus rect, so one drawn twice at the same place in a pass
		// prints once.
		foreach (GUI.Shown s in drawn.Where(s => visible(s) && s.text != "").GroupBy(s => s.text + s.rect).Select(g => g.First()))
			output.WriteLine(kind + " \"" + s.text + "\" at " + s.rect + " alpha " + s.alpha.ToString("0.00", CultureInfo.InvariantCulture));
	}

	// one frame with a touch at the screen's centre, moved up by dy
	static void touch(TouchPhase phase, float dy)
	{
		Input.SetTouch(phase, Screen.width / 2f, Screen.height / 2f + dy);
		Engine.Frame();
	}
}
