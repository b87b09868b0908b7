using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void WithoutASensorTheGameStartsInMouseModeWithLevel1sIntro()
	{
		Start();

		Assert.True(Game.MouseMode);
		Assert.False(Game.Kinected);
		Assert.Same(Level1, Game.CurrentLevel);
		Assert.Same(Level1.LevelIntro, Level1.CurrentStage);
		Assert.Contains("Button: Level 1: feed the alien the healthier food", Log);
	}

	[Fact]
	public void TheIntroEndsOnItsTimeOnTheDownArrowAndOnAClickOfItsMessage()
	{
		Start();
		Play("wait 2.8");
		Assert.Same(Level1.LevelIntro, Level1.CurrentStage);
		Play("wait 0.3");
		Assert.Same(Level1.FoodSelect, Level1.CurrentStage);

		Start();
		Play("key DownArrow");
		Assert.Same(Level1.FoodSelect, Level1.CurrentStage);

		Start();
		Play("mouse 100 600", "click");
		Assert.Same(Level1.FoodSelect, Level1.CurrentStage);
	}

	[Fact]
	public void AWonOuttroLaunchesFireworksThatBurstAndTheNextLevelStartsAfterIt()
	{
		Start();
		Game.fireworks.FireWork.AddComponent<Probe>();
		Play("key LeftControl G", "wait 0.1");
		Assert.Same(Level1.LevelOuttro_Win, Level1.CurrentStage);
		Assert.Equal(3, Probe.Awoken.Count);
		FireWork rocket = Probe.Awoken[0].GetComponent<FireWork>();

		Play("wait 1.5");
		Assert.False(rocket.trail.particleEmitter.emit);
		Assert.Equal(100, rocket.explosion.particleEmitter.particleCount);
		Play("wait 2");
		Assert.Same(Game.Level2, Game.CurrentLevel);
		Play("wait 2");
		Assert.True(rocket == null);
	}
}
