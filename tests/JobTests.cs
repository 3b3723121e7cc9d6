using System.IO;
using UnityEngine;
using Xunit;

// One short test a job, through the example's scenes and the commands a user types
public class JobTests
{
	[Fact]
	public void IntroLeadsToFirstRunThenTheGame()
	{
		Game game = new Game("intro");
		Assert.Contains("level: firstrun", game.Do("wait 10"));
		Assert.Contains("level: GameScene", game.Do("tap", "wait 2"));
		Assert.Contains("label \"PLAY\"", game.Do("screen"));
	}
}
