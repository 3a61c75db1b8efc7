using UnityEngine;
using Xunit;

public class GameplaySmokeTests
{
	[Fact]
	public void LevelStartsWithTheChosenBuddy()
	{
		Level level = Gameplay.Start(buddyId: 1);
		Engine.Run(0.5f);
		Assert.True(level.buddies[1].activeSelf);
		Assert.False(level.buddies[0].activeSelf);
		Assert.Equal("X 3", level.gp.lblGrenade.text);
		Assert.Equal("30/30", level.gp.lblGun.text);
		EnemyStat e = Gameplay.Enemy(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(0, 0, 30));
		Engine.Run(0.5f);
		Assert.Empty(Engine.Errors);
	}
}
