/*
 * These tests drive a Game through scripted commands (click, wait, tap, type, key, screen) and
 * then check what it stored in PlayerPrefs, the labels on screen and the fields of the
 * WallSpawnScript on "_Level_Nodes". Each test builds its own Game and either starts a run or
 * walks the menus first. The achievement tests seed the stored counters just short of a tier, so
 * that one death carries the counters across it.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: achievement thresholds and tiers, the game modes, the speed curve
public class RuleTests
{
	[Fact]
	public void DeathUnlocksEachTierWhoseThresholdIsPassed()
	{
		Game game = new Game();
		// Each counter sits one below a round value, so the single death that follows is expected
		// to lift all four achievements to tier 1.
		PlayerPrefs.SetInt("timesDied", 4);
		PlayerPrefs.SetInt("games", 9);
		PlayerPrefs.SetInt("distance", 999);
		PlayerPrefs.SetInt("batteries", 99);
		game.StartRun();
		game.Die();
		foreach (string name in new[] { "lbl_ach_total_gamer_head_25", "lbl_ach_total_death_head_27", "lbl_ach_total_distance_head_29", "lbl_ach_total_batteries_head_31" })
		{
			Assert.Equal(1, PlayerPrefs.GetInt(name + "_tier"));
			Assert.True(PlayerPrefsX.GetBool(name) && PlayerPrefsX.GetBool(name + "_new"));
		}
		// A short run stays far below the 4500 metres that the moon achievement needs.
		Assert.False(PlayerPrefsX.GetBool("lbl_ach_once_mun_head_7"));
		string screen = game.Do("wait 1", "screen");
		Assert.Contains("label \"ACHIEVEMENTS UNLOCKED:\"", screen);
		Assert.Contains("label \"AND 2 OTHER ACHIEVEMENTS\"", screen);
		Assert.Contains("label \"GAMER 1\"", screen);

		game.Do("click PLAY AGAIN", "wait 3", "tap", "wait 2", "tap", "wait 3");
		game.Die();
		Assert.Equal(1, PlayerPrefs.GetInt("lbl_ach_total_death_head_27_tier"));
		// Over two deaths "games" rose from 9 by one each, while the death tier stayed at 1.
		Assert.Equal(11, PlayerPrefs.GetInt("games"));

		// after the promo, a death lists its own achievements only; the next, with none new (distance tier 9 out of reach), shows no heading
		PlayerPrefs.SetInt("games", 19);
		PlayerPrefs.SetInt("distance", 1999);
		PlayerPrefs.SetInt("batteries", 199);
		game.Do("click PLAY AGAIN", "wait 1", "tap", "wait 3");
		game.Die();
		screen = game.Do("wait 1", "screen");
		Assert.Contains("label \"AND 1 OTHER ACHIEVEMENTS\"", screen);
		Assert.DoesNotContain("CRASH PILOT", screen);
		// Setting the distance tier to 9 puts the next distance tier out of reach, so the
		// following death has nothing new to list.
		PlayerPrefs.SetInt("lbl_ach_total_distance_head_29_tier", 9);
		game.Do("click PLAY AGAIN", "wait 1", "tap", "wait 3");
		game.Die();
		Assert.DoesNotContain("ACHIEVEMENT", game.Do("wait 1", "screen"));
	}

	[Fact]
	public void AFlightOf4500MetresUnlocksTheMoonAchievement()
	{
		Game game = new Game();
		game.StartRun();
		WallSpawnScript walls = Game.Find<WallSpawnScript>("_Level_Nodes");
		while (walls.currentHeightMeters < 4500) game.Do("wait 1");
		game.Die();
		Assert.True(PlayerPrefsX.GetBool("lbl_ach_once_mun_head_7"));
		Assert.True(PlayerPrefs.GetInt("MaximumHeight") >= 4500);
	}

	[Fact]
	public void GameModesCycleBothWaysAndSetTheSpeeds()
	{
		Game game = new Game();
		// The right promo code shows the mode selector, so "<" from NORMAL wraps round to INSANE
		// and ">" brings it back.
		game.Do("click OPTIONS", "wait 1", "click ENTER PROMO CODE", "wait 0.1", "type gamescom2014", "wait 0.1");
		WallSpawnScript walls = Game.Find<WallSpawnScript>("_Level_Nodes");
		Assert.Contains("label \"INSANE\"", game.Do("click <", "wait 0.1", "screen"));
		Assert.Equal(2, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(23500, walls.heightCap);
		Assert.Equal(58, walls.maxSpeed);
		Assert.Contains("label \"NORMAL\"", game.Do("click >", "wait 0.1", "screen"));
		Assert.Equal(9000, walls.heightCap);
		Assert.Equal(11, walls.baseSpeed);
	}

	[Fact]
	public void AWrongPromoCodeLeavesTheModesLocked()
	{
		Game game = new Game();
		// An unknown code leaves the promo entry on screen and the unlock flag false.
		string screen = game.Do("click OPTIONS", "wait 1", "click ENTER PROMO CODE", "wait 0.1", "type summer2014", "wait 0.1", "screen");
		Assert.DoesNotContain("GAME MODE", screen);
		Assert.Contains("label \"ENTER PROMO CODE\"", screen);
		Assert.False(PlayerPrefsX.GetBool("GamescomUnlocked"));
	}

	[Fact]
	public void SpeedGrowsWithHeightFromBaseTowardsMaximum()
	{
		Game game = new Game();
		game.StartRun();
		game.Do("wait 5");
		WallSpawnScript walls = Game.Find<WallSpawnScript>("_Level_Nodes");
		Assert.True(walls.currentHeightMeters > 500);
		// The speed rises linearly from 11 to 29 across the 9000-metre cap, so at 4500 metres it
		// is 11 + 18 × 0.5 = 20, checked to three decimals.
		Assert.Equal(11 + (29 - 11) * walls.currentHeightMeters / 9000, walls.currentSpeed, 3);
	}

	[Fact]
	public void EscapeDuringARunReturnsToTheMainMenu()
	{
		Game game = new Game();
		game.StartRun();
		// Escape reloads GameScene, which opens on the main menu.
		Assert.Contains("level: GameScene", game.Do("key escape", "wait 2"));
		Assert.Contains("label \"PLAY\"", game.Do("screen"));

		// the next run's music plays its own loop alone: start, bridge and full
		Assert.Equal(3, Regex.Matches(game.StartRun() + game.Do("wait 20"), "Music plays").Count);
	}
}
