/*
 * Each test builds a fresh Game, which resets the engine, on one scene. It drives the scene with
 * the host's commands and checks the printed text, the screen listing, PlayerPrefs, or fields of
 * components found by object name. The wait lengths follow the game's own delays; e.g. the
 * one-second death menu is checked with waits of 0.9 and 0.2. Tests share static engine state, so
 * Game's assembly attribute turns off parallel runs.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One short test a job, through the example's scenes and the commands a user types
public class JobTests
{
	[Fact]
	public void IntroLeadsToFirstRunThenTheGame()
	{
		Game game = new Game("intro");
		// A wait that is not a number is reported and runs no frames.
		Assert.Contains("not a number: soon", game.Do("wait soon"));
		// Intro timing: the first logo shows at 1 second, the second at 6, and the firstrun level
		// loads by 10.
		Assert.Contains("texture \"studio logo\"", game.Do("wait 1", "screen"));
		Assert.Contains("texture \"magnetoid logo\"", game.Do("wait 5", "screen"));
		Assert.Contains("level: firstrun", game.Do("wait 4"));
		Assert.Contains("level: GameScene", game.Do("tap", "wait 2"));
		Assert.Contains("label \"PLAY\"", game.Do("screen"));
	}

	[Fact]
	public void FirstRunIsSkippedOncePlayedBefore()
	{
		string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// Game never stops the engine, so Engine.Stop is called to write the first game's prefs to
		// the temporary file.
		new Game("intro", file).Do("wait 10", "tap", "wait 2");
		Engine.Stop();
		// The second Game reads that file back; without a tap, GameScene follows firstrun right
		// away within the same 10 seconds.
		string printed = new Game("intro", file).Do("wait 10");
		File.Delete(file);
		// WriteLine may end lines with \r\n, so carriage returns are removed before matching the
		// two adjacent level lines.
		Assert.Contains("level: firstrun\nlevel: GameScene", printed.Replace("\r", ""));
	}

	[Fact]
	public void MainMenuOpensOptionsHighscoreAndCreditsAndBack()
	{
		Game game = new Game();
		Assert.Contains("label \"MUSIC\"", game.Do("click OPTIONS", "wait 1", "screen"));
		Assert.Contains("label \"PLAY\"", game.Do("click BACK", "wait 2", "screen"));
		Assert.Contains("label \"MAX HEIGHT\"", game.Do("click HIGHSCORE", "wait 1", "screen"));
		Assert.Contains("label \"PLAY\"", game.Do("click BACK", "wait 2", "screen"));
		Assert.Contains("label \"JANE DOE\"", game.Do("click CREDITS", "wait 1", "screen"));
		Assert.Contains("url: https://m.facebook.com/examplestudio", game.Do("click FACEBOOK", "wait 0.1"));
		Assert.Contains("label \"PLAY\"", game.Do("click BACK", "wait 2", "screen"));
	}

	/// <summary>
	/// If no height label is shown, the match is empty and int.Parse throws, which fails the test.
	/// </summary>
	static int height(string screen) { return int.Parse(Regex.Match(screen, "label \"(\\d+)M\"").Groups[1].Value); }

	[Fact]
	public void PlayThenSpaceStartsARun()
	{
		Game game = new Game();
		Assert.Contains("label \"TAP TO START\"", game.Do("click PLAY", "wait 1", "screen"));
		string printed = game.Do("key space", "wait 2");
		Assert.Contains("SoundManager plays startingSequence", printed);
		Assert.Contains("launch_pad start = True", printed);
		Assert.Contains("SoundManagerMusic plays start", printed);
		int before = height(game.Do("screen"));
		// [^1] takes the last object of each list; both must move down while the height grows.
		Transform foreground = Game.Find<ParallaxScript>("Foreground").foregroundObjects[^1];
		Transform animation = Game.Find<ParallaxAnimations>("BgAnimations").animationObjects[^1];
		Vector3 f = foreground.position, a = animation.position;
		Assert.True(height(game.Do("wait 2", "screen")) > before);
		Assert.True(foreground.position.y < f.y && animation.position.y < a.y);
	}

	[Fact]
	public void SpaceFlipsThePlayerToTheOtherWall()
	{
		Game game = new Game();
		game.StartRun();
		// Runs start with the player at x -4 to one decimal; a flip moves it to 4 within 1.5
		// seconds.
		Assert.Equal(-4, Game.Find<Transform>("Player").position.x, 1);
		game.Do("key space", "wait 1.5");
		Assert.Equal(4, Game.Find<Transform>("Player").position.x, 1);
	}

	[Fact]
	public void ElectroObstacleKillsThePlayerAndOpensTheDeathMenuASecondLater()
	{
		Game game = new Game();
		game.StartRun();
		// FlipBelow waits until an electro module is 25 to 55 units above the player, then flips
		// onto its wall.
		game.FlipBelow("electro module");
		game.Until("plays dieSound");
		Assert.Equal(1, Game.Find<PlayerScript>("Player").deathID);
		// The scoreboard sound comes between 0.9 and 1.1 seconds after the death sound.
		Assert.DoesNotContain("plays scoreboard", game.Do("wait 0.9"));
		Assert.Contains("plays scoreboard", game.Do("wait 0.2"));
		Assert.Contains("label \"GAME OVER\"", game.Do("wait 1", "screen"));
		// The count starts at zero because Reset emptied PlayerPrefs and this Game has no prefs
		// file.
		Assert.Equal(1, PlayerPrefs.GetInt("timesDied"));
		Assert.True(PlayerPrefs.GetInt("MaximumHeight") > 0);
	}

	[Fact]
	public void HazardOnThePlusWallKillsThePlayerWithAnExplosion()
	{
		Game game = new Game();
		game.StartRun();
		game.FlipBelow("hazard module");
		game.Until("plays dieSound");
		Assert.Equal(0, Game.Find<PlayerScript>("Player").deathID);
		// Clones made by Instantiate carry the "(Clone)" suffix, so the explosion was spawned.
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		Assert.Contains("label \"GAME OVER\"", game.Do("wait 2", "screen"));
	}

	[Fact]
	public void PlayAgainReturnsToTapToStartAndEveryFifthDeathShowsThePromo()
	{
		Game game = new Game();
		game.StartRun();
		// Four deaths each return through PLAY AGAIN to TAP TO START; the fifth loads the promo
		// level instead.
		for (int death = 1; death < 5; death++)
		{
			game.Die();
			Assert.Contains("label \"TAP TO START\"", game.Do("click PLAY AGAIN", "wait 1", "screen"));
			game.Do("tap", "wait 3");
		}
		game.Die();
		Assert.Contains("level: promo", game.Do("click PLAY AGAIN", "wait 1"));
		string screen = game.Do("wait 1", "screen");
		Assert.Matches("texture \"promo \\d\"", screen);
		Assert.Contains("texture \"link box\"", screen);
		Assert.Contains("level: GameScene", game.Do("wait 1", "tap", "wait 2"));
		Assert.Contains("label \"TAP TO START\"", game.Do("screen"));
	}

	[Fact]
	public void VolumeSlidersAreSavedAndApplied()
	{
		Game game = new Game();
		// The taps are in GUI coordinates from the top left, and a scrollbar takes its left value
		// plus the tap's share of its width; the expected 0.25 and 0.5 depend on where the options
		// screen places the scrollbars.
		game.Do("click OPTIONS", "wait 1", "click 278 240", "click 360 368", "wait 0.1");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("sfx_volume"), 2);
		Assert.Equal(0.25f, Game.Find<AudioSource>("SoundManagerRoll").volume, 2);
		Assert.Equal(0.25f, Game.Find<AudioSource>("AmbientSound").volume, 2);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("music_volume"), 2);
		Assert.Equal(0.5f, Game.Find<SoundManagerMusicScript>("SoundManagerMusic").maxVol, 2);
		game.Do("click BACK", "wait 2");
		// The hum is checked after going back, where it carries the saved sfx volume.
		Assert.Equal(0.25f, Game.Find<AudioSource>("electro hum").volume, 2);
	}

	[Fact]
	public void PromoCodeUnlocksTheGameModes()
	{
		Game game = new Game();
		game.Do("click OPTIONS", "wait 1");
		Assert.Contains("keyboard: Enter Promocode", game.Do("click ENTER PROMO CODE", "wait 0.1"));
		string screen = game.Do("type GAMESCOM2014", "wait 0.1", "screen");
		Assert.Contains("label \"GAME MODE\"", screen);
		Assert.Contains("label \"UNLOCKED\"", screen);
		// Clicking the UNLOCKED label removes it from the screen.
		Assert.DoesNotContain("UNLOCKED", game.Do("click UNLOCKED", "wait 0.1", "screen"));
		Assert.Contains("label \"HARD\"", game.Do("click >", "wait 0.1", "screen"));
		// The > button moves to the HARD mode, saved as GameMode 1 with a wall baseSpeed of 29.
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(29, Game.Find<WallSpawnScript>("_Level_Nodes").baseSpeed);
	}

	[Fact]
	public void ResetClearsTheSavedData()
	{
		Game game = new Game();
		// Set directly, so RESET has a saved height to clear.
		PlayerPrefs.SetInt("MaximumHeight", 1234);
		game.Do("click OPTIONS", "wait 1");
		Assert.Contains("acheivement cleared", game.Do("click RESET", "wait 0.1"));
		Assert.DoesNotContain("MaximumHeight", game.Do("prefs"));
	}

	[Fact]
	public void HighscoreShowsTheSavedHeightAndTheAchievementsWithTheirTier()
	{
		Game game = new Game();
		// With empty prefs, all five achievements show the locked texture.
		Assert.Equal(5, Regex.Matches(game.Do("click HIGHSCORE", "wait 1", "screen"), "texture \"locked achievement\"").Count);
		PlayerPrefs.SetInt("MaximumHeight", 1234);
		// PlayerPrefsX stores the flag as the int 1, and tier 2 appears both in the title and in
		// the count "2 x 5".
		PlayerPrefsX.SetBool("lbl_ach_total_death_head_27", true);
		PlayerPrefs.SetInt("lbl_ach_total_death_head_27_tier", 2);
		string screen = game.Do("wait 0.1", "screen");
		Assert.Contains("label \"1,234 M\"", screen);
		Assert.Contains("label \"CRASH PILOT 2\"", screen);
		Assert.Contains("label \"2 x 5 crashes\"", screen);
		// Achievements that are not set stay hidden by name.
		Assert.DoesNotContain("GAMER", screen);
	}

	[Fact]
	public void EasterEggOpensOnlyWithTheMoonAchievement()
	{
		Game game = new Game();
		game.Do("click CREDITS", "wait 1");
		// Without the moon achievement the click loads no level.
		Assert.DoesNotContain("level:", game.Do("click JANE DOE", "wait 0.5"));
		PlayerPrefsX.SetBool("lbl_ach_once_mun_head_7", true);
		Assert.Contains("level: easteregg", game.Do("click JANE DOE", "wait 0.5"));
	}

	[Fact]
	public void EasterEggAndNewsReturnToTheGameOnATap()
	{
		// Game accepts any registered scene, so these scenes can be started directly.
		Assert.Contains("level: GameScene", new Game("easteregg").Do("wait 1", "tap", "wait 2"));
		Assert.Contains("level: GameScene", new Game("news").Do("wait 1", "tap", "wait 2"));
	}

	[Fact]
	public void EscapeOnTheMainMenuQuits()
	{
		Game game = new Game();
		// Escape prints quit and stops the engine, after which Frame does nothing.
		Assert.Contains("quit", game.Do("key escape"));
		Assert.True(Engine.stopped);
	}
}
