// Stand-in for PlayerPrefsX, the community Unity script that no registry serves: a bool kept in PlayerPrefs as
// the int 1 or 0. Only the members the game calls.
using UnityEngine;

public class PlayerPrefsX
{
	public static bool GetBool(string name) { return PlayerPrefs.GetInt(name) == 1; }
	public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }
}
