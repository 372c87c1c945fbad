using Xunit;

public class LevelTests
{
	[Fact]
	public void CampaignLevelIsWonByShootingEveryMonsterOfTwoWaves()
	{
		Game.Start("Level1", "waves=0/1", "seed=3");
		Game.ShootUntilEnd();
		Assert.Equal("You Won !!!", Game.Text("Koniec"));
		Assert.Equal("Killed: 2", Game.Text("Killed"));
		Assert.Empty(UnityEngine.Engine.errors);
	}
}
