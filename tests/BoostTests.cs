/*
 * Runs until the screen shows the boost counter at one, then checks a boost started by the up key
 * or a swipe. A boost prints its sound, sets the wall speed boost, spends boost_at batteries and
 * lowers the music, and later both recover. Below the threshold no input boosts. The glow keeps
 * the player's x and changes colour with each flip.
 */
using UnityEngine;
using Xunit;

// Batteries, the boost counter and the glow
public class BoostTests
{
	[Fact]
	public void BatteriesUpToBoostAtShowBoostX1ThenUpBoosts()
	{
		Game game = new Game();
		game.StartRun();
		game.Until("label \"BOOST X 1\"", true);
		PlayerScript player = Game.Find<PlayerScript>("Player");
		WallSpawnScript walls = Game.Find<WallSpawnScript>("_Level_Nodes");
		AudioSource music = Game.Find<AudioSource>("SoundManagerMusic");
		float batteries = player.batteries;
		// Half a second after the press, temporarySpeedBoost is 25 and the music has dropped below
		// 0.5.
		string printed = game.Do("key up", "wait 0.5");
		Assert.Contains("SoundManager plays boost", printed);
		Assert.Equal(25, walls.temporarySpeedBoost);
		Assert.Equal(batteries - player.boost_at, player.batteries);
		Assert.True(music.volume < 0.5f);
		Assert.Contains("label \"BOOST X 0\"", game.Do("screen"));
		// After 1.6 more seconds the speed boost is back to 0, and after another 0.5 the volume is
		// 1 to two decimals.
		game.Do("wait 1.6");
		Assert.Equal(0, walls.temporarySpeedBoost);
		game.Do("wait 0.5");
		Assert.Equal(1, music.volume, 2);

		// a boost's end while the music still fades down brings it back up
		SoundManagerMusicScript manager = Game.Find<SoundManagerMusicScript>("SoundManagerMusic");
		// Called directly 0.1 seconds apart, so the stop arrives in the middle of the fade.
		manager.boost();
		game.Do("wait 0.1");
		manager.boostStop();
		game.Do("wait 1");
		Assert.Equal(1, music.volume, 2);
	}

	[Fact]
	public void SwipeUpBoostsToo()
	{
		Game game = new Game();
		game.StartRun();
		game.Until("label \"BOOST X 1\"", true);
		Assert.Contains("SoundManager plays boost", game.Do("swipe"));
	}

	[Fact]
	public void BelowBoostAtNeitherUpNorSwipeBoosts()
	{
		Game game = new Game();
		game.StartRun();
		// Checked first, so the assertion that follows covers the case below the boost threshold.
		Assert.True(Game.Find<PlayerScript>("Player").batteries < 10);
		Assert.DoesNotContain("plays boost", game.Do("key up", "swipe", "key space", "wait 0.5"));
	}

	[Fact]
	public void GlowFollowsThePlayerAndTakesItsColour()
	{
		Game game = new Game();
		game.StartRun();
		Assert.Equal(Game.Find<Transform>("Player").position.x, Game.Find<Transform>("glow").position.x, 3);
		// Each space press flips the player, and the glow plays the matching colour change.
		Assert.Contains("red glow plays changeCtoM", game.Do("key space", "wait 1"));
		Assert.True(Game.Find<Renderer>("red glow").enabled && !Game.Find<Renderer>("blue glow").enabled);
		Assert.Equal(Game.Find<Transform>("Player").position.x, Game.Find<Transform>("glow").position.x, 3);
		Assert.Contains("blue glow plays changeMtoC", game.Do("key space", "wait 1"));
		Assert.True(Game.Find<Renderer>("blue glow").enabled);
	}
}
