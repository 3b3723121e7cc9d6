/*
 * Counts games and boosts through the player's events. On each death it adds the session to totals
 * kept in PlayerPrefs, records the best height, unlocks achievements whose tier has risen, and
 * then ends the game through the menu.
 */
using UnityEngine;
using System.Collections.Generic;

// Keeps the player's totals and unlocks the achievements when the player dies
public class DataMiningScript : MonoBehaviour {
	public const int ONCE_MUN_HEIGHT = 4500;
	public const int GAMES_PER_TIER = 10;
	public const int DEATHS_PER_TIER = 5;
	public const int METERS_PER_TIER = 1000;
	public const int BATTERIES_PER_TIER = 100;

	public List<string> newAchievements = new List<string>();

	private PlayerScript PS;
	private int games;
	private int boosts;

	// before the Player's Start, which spawns it
	void Awake () {
		PS = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
		PS.playerSpawned += playerSpawned;
		PS.playerBoost += playerBoost;
		PS.playerDied += playerDied;
	}

	void playerSpawned (object sender, System.EventArgs e) {
		games++;
	}

	void playerBoost (object sender, System.EventArgs e) {
		boosts++;
	}

	void playerDied (object sender, System.EventArgs e) {
		// The height is truncated, so 123.9 m counts as 123.
		int meters = (int)PS.WS.currentHeightMeters;
		int deaths = addTo("timesDied", 1);
		int totalGames = addTo("games", games);
		int distance = addTo("distance", meters);
		int batteries = addTo("batteries", (int)(PS.batteries + boosts * PS.boost_at));
		// The session counters restart so that the next death adds only the games and boosts since
		// this one.
		games = 0;
		boosts = 0;

		if (meters > PlayerPrefs.GetInt("MaximumHeight")) {
			PlayerPrefs.SetInt("MaximumHeight", meters);
		}
		if (meters >= ONCE_MUN_HEIGHT && !PlayerPrefsX.GetBool("lbl_ach_once_mun_head_7")) {
			unlock("lbl_ach_once_mun_head_7");
		}
		// Tiers are whole multiples, so 25 total games is tier 2; an achievement unlocks only when
		// its tier passes the stored one, once per death even if it jumps several tiers.
		reachTier("lbl_ach_total_gamer_head_25", totalGames / GAMES_PER_TIER);
		reachTier("lbl_ach_total_death_head_27", deaths / DEATHS_PER_TIER);
		reachTier("lbl_ach_total_distance_head_29", distance / METERS_PER_TIER);
		reachTier("lbl_ach_total_batteries_head_31", batteries / BATTERIES_PER_TIER);
		PlayerPrefs.Save();

		MenuControlScript.Instance.gameEnd();
	}

	/// <summary>
	/// A missing key reads as 0, so the first call stores the amount itself.
	/// </summary>
	int addTo (string key, int amount) {
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + amount);
		return PlayerPrefs.GetInt(key);
	}

	void reachTier (string achievement, int tier) {
		if (tier > PlayerPrefs.GetInt(achievement + "_tier")) {
			PlayerPrefs.SetInt(achievement + "_tier", tier);
			unlock(achievement);
		}
	}

	void unlock (string achievement) {
		PlayerPrefsX.SetBool(achievement, true);
		PlayerPrefsX.SetBool(achievement + "_new", true);
		newAchievements.Add(achievement);
	}
}
