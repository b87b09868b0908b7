/*
 * Runs the game without a sensor and checks the level flow with mouse and key input: intros, food
 * selection, digestion, win and lose outtros, and the move to the next level. Feed and Digest wrap
 * the common steps of one turn. Feed chooses a bar by whether its food is in the Healthy list, and
 * Digest ends the metabolize stage. Each Start resets the game, so one test can check several
 * scenarios in turn.
 */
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
		// The intro is still shown at 2.8 seconds and has ended by 3.1 seconds.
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
		// Three rockets wake at once, and the Probe records each of them.
		Play("key LeftControl G", "wait 0.1");
		Assert.Same(Level1.LevelOuttro_Win, Level1.CurrentStage);
		Assert.Equal(3, Probe.Awoken.Count);
		FireWork rocket = Probe.Awoken[0].GetComponent<FireWork>();

		Play("wait 1.5");
		// After 1.5 seconds the trail has stopped emitting and the burst holds 100 particles.
		Assert.False(rocket.trail.particleEmitter.emit);
		Assert.Equal(100, rocket.explosion.particleEmitter.particleCount);
		Play("wait 2");
		Assert.Same(Game.Level2, Game.CurrentLevel);
		Play("wait 2");
		// Unity's overloaded == reports a destroyed object as null, so this shows the rocket was
		// removed after the level change.
		Assert.True(rocket == null);
	}

	/// <summary>
	/// Names carry "(Clone)" because the foods on the bars are instantiated copies.
	/// </summary>
	static readonly string[] Healthy = { "Apple(Clone)", "Broccoli(Clone)", "Chicken(Clone)", "Banana(Clone)", "Brown Rice(Clone)" };

	/// <summary>
	/// Feeds the alien the healthier or the other food of the pair, taken by its bar's own player.
	/// </summary>
	void Feed(bool healthy)
	{
		// If the left bar already holds the wanted kind of food, Player1 carries it. Otherwise the
		// right bar's food is moved by Player2.
		if ((System.Array.IndexOf(Healthy, Game.FoodBarLeft.CurrentFood.name) >= 0) == healthy)
		{
			Carry(LeftFood, Mouth);
			return;
		}
		// Alpha2 hands mouse control to Player2 and Alpha1 gives it back, so later steps drive
		// Player1 again.
		Play("mouse 640 300", "key Alpha2");
		Carry(RightFood, Mouth);
		Play("key Alpha1");
	}

	void Digest()
	{
		// The down arrow ends the metabolize stage, and the wait lets the next stage begin.
		Play("key DownArrow", "wait 0.3");
	}

	[Fact]
	public void Level1ShowsPairsAndTheHealthierFoodRestsTheAlienUntilThePairsAreUsed()
	{
		Start();
		SkipIntro();
		Food left = Game.FoodBarLeft.CurrentFood;
		Assert.NotNull(Game.FoodBarRight.CurrentFood);
		Transform nutrients = Game.NutrientLeft.transform;
		Assert.Same(left.NameTextureLeft, nutrients.FindChild("Nutrient_FoodName").renderer.material.mainTexture);
		// The carbs bar's texture offset is half of the food's Carbs value.
		Assert.Equal(left.Carbs * 0.5f, nutrients.FindChild("NutrientBar_Carbs").renderer.material.mainTextureOffset.x, 3);

		Feed(false);
		Assert.Contains("Added food", Log);
		// Feeding the other food first leaves TiredLevel at 3, a healthy food then brings it to 2,
		// and that level loses. The next test's two healthy foods reach 0 and win.
		Assert.Equal(3, Game.Alien.TiredLevel);
		Assert.Same(Level1.Metabolize, Level1.CurrentStage);
		Assert.True(Game.XRay.gameObject.activeSelf);
		Digest();
		Assert.False(Game.XRay.gameObject.activeSelf);
		Assert.Same(Level1.FoodSelect, Level1.CurrentStage);
		Assert.Equal(CursorState.Open, Game.Player1.Cursor.CursorState);
		Feed(true);
		Assert.Equal(2, Game.Alien.TiredLevel);
		Digest();
		Assert.Same(Level1.LevelOuttro_Lose, Level1.CurrentStage);
		Play("wait 3.2");
		Assert.Same(Game.Level2, Game.CurrentLevel);

		// Pairs skipped with the down arrow count as used, so the level still ends.
		Start();
		SkipIntro();
		// Two down arrows skip pairs without feeding, so a single feed afterwards is enough to end
		// the level.
		Play("key DownArrow", "key DownArrow", "wait 0.5");
		Feed(true);
		Digest();
		Assert.Same(Level1.LevelOuttro_Lose, Level1.CurrentStage);
	}

	[Fact]
	public void OnlyAFullyRestedAlienWinsLevel1()
	{
		Start();
		SkipIntro();
		Feed(true);
		Digest();
		Feed(true);
		Digest();
		Assert.Equal(0, Game.Alien.TiredLevel);
		Assert.Same(Level1.LevelOuttro_Win, Level1.CurrentStage);
	}

	[Fact]
	public void Level2DrawsPhase1PairsThenAllPairsThenEndsAndStartsLevel3()
	{
		Start();
		Play("key RightArrow");
		SkipIntro();
		// Level 2's first pair comes from the phase-1 foods only.
		Assert.Contains(Game.FoodBarLeft.CurrentFood.name, new[] { "Banana(Clone)", "Soda(Clone)" });
		Carry(LeftFood, Mouth);
		Digest();

		System.Collections.Generic.List<string> phase2 = new System.Collections.Generic.List<string>();
		for (int round = 0; round < 2; round++)
		{
			Assert.Same(Level2.FoodSelect, Level2.CurrentStage);
			phase2.Add(Game.FoodBarLeft.CurrentFood.name);
			phase2.Add(Game.FoodBarRight.CurrentFood.name);
			Carry(LeftFood, Mouth);
			Digest();
		}
		Assert.Contains("Banana(Clone)", phase2);
		Assert.Contains("Brown Rice(Clone)", phase2);
		Assert.Same(Level2.LevelOuttro, Level2.CurrentStage);
		Play("wait 3.2");
		Assert.Same(Game.Level3, Game.CurrentLevel);
	}

	[Fact]
	public void TheFoodSelectModesDecideWhoseBarAPlayerMayTakeFrom()
	{
		Start();
		SkipIntro();
		// Player1 cannot take from the right bar in the default mode, and its cursor goes to
		// Disabled while it hovers there.
		Play("mouse " + RightFood, "wait 1.2");
		Assert.Null(Game.Player1.CurrentFood);
		Assert.Equal(CursorState.Disabled, Game.Player1.Cursor.CursorState);
		Play("mouse " + LeftFood, "wait 1.2");
		Assert.NotNull(Game.Player1.CurrentFood);

		Start();
		SkipIntro();
		// Alpha5 lets Player1 take from either bar.
		Play("key Alpha5", "mouse " + RightFood, "wait 1.2");
		Assert.NotNull(Game.Player1.CurrentFood);

		foreach (string mode in new[] { "Alpha4", "Alpha6" })
		{
			Start();
			SkipIntro();
			Play("key " + mode, "mouse " + LeftFood, "wait 1.2");
			Assert.Null(Game.Player1.CurrentFood);
			// In the Alpha4 and Alpha6 modes a lone cursor waits. The food is taken only once
			// Player2's cursor at 230 360 joins it.
			Assert.Equal(TandemState.Waiting, Game.Player1.Cursor.TandemState);
			Play("key Alpha2", "mouse 230 360", "key Alpha1", "mouse " + LeftFood, "wait 1.2");
			Assert.NotNull(Game.Player1.CurrentFood);
			if (mode == "Alpha6")
			{
				// In Tandem the food goes back to the bar once the other cursor leaves.
				Play("key Alpha2", "mouse 640 300", "wait 0.1");
				Assert.Null(Game.Player1.CurrentFood);
				Assert.NotNull(Game.FoodBarLeft.CurrentFood);
			}
		}
	}

	[Fact]
	public void AHoverCompletesOnItsTimeCancelsWhenEndedEarlyAndAZeroDurationCompletesAtOnce()
	{
		Start();
		Cursor cursor = Game.Player1.Cursor;
		int complete = 0, canceled = 0;
		cursor.HoverComplete += c => complete++;
		cursor.HoverCanceled += c => canceled++;

		cursor.StartHover(Game.Table, 0.5f, true);
		Play("wait 0.4");
		Assert.Equal(0, complete);
		// Partway through the hover, the progress texture offset reflects the elapsed fraction of
		// the 0.5 seconds.
		Assert.InRange(cursor.transform.FindChild("CursorPROGRESS").renderer.material.mainTextureOffset.x, 0.1f, 0.4f);
		Play("wait 0.2");
		Assert.Equal(1, complete);
		Assert.Null(cursor.HoverTarget);

		cursor.StartHover(Game.Table, 1, true);
		Play("wait 0.5");
		cursor.EndHover();
		Assert.Equal(1, canceled);
		Assert.Equal(1, complete);

		// A zero duration fires HoverComplete inside StartHover, with no frame passing.
		cursor.StartHover(Game.Table, 0, true);
		Assert.Equal(2, complete);
	}

	[Fact]
	public void AFullFoodBarRefusesADropAndItsLockedStatsStayUntilCleared()
	{
		Start();
		SkipIntro();
		FoodBar bar = Game.FoodBarLeft;
		Food shown = bar.CurrentFood;
		Play("key Alpha5");
		// In the Alpha5 mode the right food is dropped on the full left bar. The drop is refused,
		// so Player1 keeps it and the bar keeps its own food.
		Carry(RightFood, "208 460");
		Food carried = Game.Player1.CurrentFood;
		Assert.NotNull(carried);
		Assert.Same(shown, bar.CurrentFood);

		Renderer name = Game.NutrientLeft.transform.FindChild("Nutrient_FoodName").renderer;
		bar.ShowStats(carried);
		// Stats that are already shown stay locked, so the carried food's name does not replace
		// them until ClearStats runs.
		Assert.Same(shown.NameTextureLeft, name.material.mainTexture);
		bar.ClearStats();
		bar.ShowStats(carried);
		Assert.Same(carried.NameTextureLeft, name.material.mainTexture);

		// A bar that already holds a food ignores CreateFood and keeps a single food.
		bar.CreateFood(carried);
		Assert.Same(shown, bar.CurrentFood);
		Assert.Single(bar.GetFoods());
	}
}
