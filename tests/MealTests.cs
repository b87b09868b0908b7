/*
 * Plays Levels 3 and 4 through their meals: foods are carried from the bars onto the table, eaten
 * with Eat Now, and worn down by exercise rounds, while the plate chart follows the food groups on
 * the table. Other tests call Table and MyPlate directly on cloned prefabs. Chart reads the
 * plate's material offsets, Servings predicts them from a food's groups, and AssertChart compares
 * the two.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MealTests : GameTest
{
	/// <summary>
	/// Screen point over the table's first slot, where a carried food swaps with the one lying
	/// there.
	/// </summary>
	private const string Slot0 = "460 144";

	[Fact]
	public void Level3BuildsAMealOnTheTableAndPlateAndAfterDigestingItLevel4Starts()
	{
		Start();
		Play("key RightArrow", "key RightArrow", "key DownArrow", "wait 0.2");
		Assert.Same(Level3.FoodSelect, Level3.CurrentStage);
		// Eat Now stays disabled and the mouth hidden while the table is empty.
		Assert.False(Game.EatNow.ButtonEnabled);
		Assert.False(Game.Alien.Mouth.activeInHierarchy);

		Food first = Game.FoodBarLeft.CurrentFood;
		Carry(LeftFood, Table);
		Play("wait 0.1");
		Assert.Equal(new[] { first }, Game.Table.GetFoods());
		Assert.Equal("BONE_Food01", first.transform.parent.name);
		// Servings gives the offsets the plate should show for exactly this food; the next check
		// makes sure the food moved the chart at all.
		AssertChart(Servings(first));
		Assert.NotEqual(new float[4], Chart());

		// Carried onto the table's food, the next food swaps with it.
		Food second = Game.FoodBarLeft.CurrentFood;
		Assert.NotSame(first, second);
		Carry(LeftFood, Slot0);
		Play("wait 0.1");
		Assert.Same(second, Game.Table.m_Foods[0]);
		// The swapped-out food goes back into Player 1's hand.
		Assert.Same(first, Game.Player1.CurrentFood);
		AssertChart(Servings(second));

		// The food in hand goes to the next free slot, and with empty hands the button rerolls the bar.
		Play("mouse " + Table, "wait 1.2");
		Assert.Equal(new[] { second, first }, Game.Table.GetFoods());
		Food offered = Game.FoodBarLeft.CurrentFood;
		Play("mouse " + NewFood1, "wait 1.2");
		// Unity's == null is true for a destroyed object, so the reroll destroyed the food that
		// was on offer.
		Assert.True(offered == null);
		Assert.True(Game.FoodBarLeft.CurrentFood != null);

		Assert.True(Game.EatNow.ButtonEnabled);
		Play("mouse " + EatNow, "wait 1.2");
		Assert.Same(Level3.Metabolize, Level3.CurrentStage);
		// DownArrow ends Metabolize; the eaten foods are destroyed and the table empties before
		// the outro.
		Play("key DownArrow", "wait 1");
		Assert.Empty(Game.Table.GetFoods());
		Assert.True(first == null && second == null);
		Assert.Same(Level3.LevelOuttro, Level3.CurrentStage);
		Assert.Contains("Button: Level 3 completed!", Log);
		Play("wait 3");
		Assert.Same(Level4, Game.CurrentLevel);
	}

	[Fact]
	public void Level4ServesBreakfastLunchAndDinnerEachWithItsFoodsAndPromptThenLevel1Starts()
	{
		Start();
		Play("key LeftArrow", "key DownArrow", "wait 0.2");
		Food[][] meals = { Level4.BreakfastFoods, Level4.LunchFoods, Level4.DinnerFoods };
		string[] prompts = { "Breakfast", "Lunch", "Dinner" };
		for (int meal = 0; meal < 3; meal++)
		{
			Assert.Same(Level4.FoodSelect, Level4.CurrentStage);
			Assert.Equal(prompts[meal], Game.Prompt.renderer.material.mainTexture.name);
			// The bars hold instances, whose names Unity suffixes with (Clone), so each must come
			// from the current meal's prefabs.
			string[] names = meals[meal].Select(f => f.name + "(Clone)").ToArray();
			Assert.Contains(Game.FoodBarLeft.CurrentFood.name, names);
			Assert.Contains(Game.FoodBarRight.CurrentFood.name, names);

			Carry(LeftFood, Table);
			// One food on the table is enough to eat; after each Metabolize the next meal's prompt
			// follows.
			Play("mouse " + EatNow, "wait 1.2");
			Assert.Same(Level4.Metabolize, Level4.CurrentStage);
			Play("key DownArrow", "wait 1");
		}
		Assert.Same(Level4.LevelOuttro, Level4.CurrentStage);
		Play("wait 3");
		Assert.Same(Level1, Game.CurrentLevel);
	}

	[Fact]
	public void ExerciseSetsWearTheFrontFoodDownByTheDifficultyUntilTheTableIsEmpty()
	{
		Start();
		Play("key RightArrow", "key RightArrow", "key DownArrow", "wait 0.2");
		Carry(LeftFood, Table);
		Carry(LeftFood, Table);
		Play("mouse " + EatNow, "wait 1.2");
		Assert.Same(Level3.Metabolize, Level3.CurrentStage);
		Food front = Game.Table.GetFoods()[0], next = Game.Table.GetFoods()[1];
		front.Cost = 13;
		next.Cost = 2;

		// A set is two successes; both players finish one every two rounds, so the food loses twice
		// the difficulty's amount: Easy 3, Medium 2, Hard 1.
		Game.Difficulty = Difficulty.Easy;
		Reps(1);
		Assert.Equal(13, front.Cost);
		// The second round completes both players' sets: 13 - 2 × 3 = 7.
		Reps(1);
		Assert.Equal(7, front.Cost);
		Game.Difficulty = Difficulty.Medium;
		// Then 7 - 2 × 2 = 3 on Medium, and 3 - 2 × 1 = 1 on Hard.
		Reps(2);
		Assert.Equal(3, front.Cost);
		Game.Difficulty = Difficulty.Hard;
		Reps(2);
		Assert.Equal(1, front.Cost);
		// The first set eats the front food; the other player's set goes on to the next food.
		Reps(2);
		Assert.True(front == null);
		Assert.Equal(new[] { next }, Game.Table.GetFoods());
		// The next food's 2 loses one Hard step, leaving 1.
		Assert.Equal(1, next.Cost);
		Assert.Same(Level3.Metabolize, Level3.CurrentStage);

		// The next two rounds eat that last point, and once the table is empty the level moves on
		// to its outro.
		Reps(2);
		Assert.Empty(Game.Table.GetFoods());
		Play("wait 1");
		Assert.Same(Level3.LevelOuttro, Level3.CurrentStage);
	}

	[Fact]
	public void TheTableFillsItsFirstFreeSlotRefusesWhenFullAndSwapsInPlace()
	{
		Start();
		Play("key RightArrow", "key RightArrow");
		Table table = Game.Table;
		Assert.Equal(6, table.FoodCapacity);
		Food[] foods = Level3.Foods.Select(Clone).ToArray();
		for (int i = 0; i < 6; i++)
		{
			Assert.True(table.AddFood(foods[i]));
			Assert.Equal("BONE_Food0" + (i + 1), foods[i].transform.parent.name);
		}
		Food extra = Clone(Level3.Foods[0]);
		// A seventh food is refused and left without an owner.
		Assert.False(table.AddFood(extra));
		Assert.Null(extra.GetOwner());
		Assert.Equal(foods, table.GetFoods());

		// Swapping puts the new food in the old one's slot and bone, and releases the old one.
		table.SwapFood(extra, foods[2]);
		Assert.Same(extra, table.m_Foods[2]);
		Assert.Equal("BONE_Food03", extra.transform.parent.name);
		Assert.Null(foods[2].GetOwner());

		table.RemoveFood(foods[0]);
		Assert.Null(foods[0].GetOwner());
		// GetFoods skips the emptied slot, and the next AddFood fills that first free slot rather
		// than appending.
		Assert.Equal(5, table.GetFoods().Length);
		Assert.True(table.AddFood(foods[2]));
		Assert.Same(foods[2], table.m_Foods[0]);
		Assert.Equal("BONE_Food01", foods[2].transform.parent.name);
	}

	[Fact]
	public void ThePlateChartCountsEachFoodOnceAndKeepsItsBaselineUntilCleared()
	{
		Start();
		Play("key RightArrow", "key RightArrow");
		MyPlate plate = Game.MyPlate;
		Food donut = Clone(Level3.Foods[4]), fries = Clone(Level4.LunchFoods[2]), burger = Clone(Level4.DinnerFoods[2]);

		plate.AddFood(donut);
		// Adding the same food twice counts it once.
		plate.AddFood(donut);
		Play("wait 0.1");
		// The chart moves toward its target over time: after 0.1 s the grain offset lies between
		// zero and 0.25, and it reaches 0.25 by 0.3 s.
		Assert.InRange(plate.GrainMaterial.mainTextureOffset.x, 0.01f, 0.24f);
		Play("wait 0.2");
		AssertChart(0, 0, 0, 0.25f);

		plate.AddFood(fries);
		Play("wait 0.3");
		AssertChart(0, 0, 0.25f, 0.25f);
		plate.RemoveFood(fries);
		plate.RemoveFood(fries);
		Play("wait 0.3");
		AssertChart(0, 0, 0, 0.25f);

		// After SetBaseline, removing the donut keeps its grain share on the chart; new foods add
		// on top until ClearFood zeroes everything.
		plate.SetBaseline();
		plate.RemoveFood(donut);
		plate.AddFood(fries);
		Play("wait 0.3");
		AssertChart(0, 0, 0.25f, 0.25f);
		plate.AddFood(burger);
		Play("wait 0.3");
		AssertChart(0, 0.5f, 0.35f, 0.5f);

		plate.ClearFood();
		Play("wait 0.3");
		AssertChart(0, 0, 0, 0);
	}

	private void Reps(int count)
	{
		for (int i = 0; i < count; i++)
		{
			// Each round is one Space press followed by 1.2 s of play.
			Play("key Space", "wait 1.2");
		}
	}

	private static Food Clone(Food prefab)
	{
		// Instantiate copies the prefab's whole GameObject and returns Object, hence the cast
		// before taking the Food.
		return ((GameObject)Object.Instantiate(prefab.gameObject)).GetComponent<Food>();
	}

	/// <summary>
	/// The chart's offsets in the order of its materials: fruit, protein, vegetable, grain.
	/// </summary>
	private float[] Chart()
	{
		MyPlate plate = Game.MyPlate;
		Material[] materials = { plate.FruitMaterial, plate.ProteinMaterial, plate.VegetableMaterial, plate.GrainMaterial };
		return materials.Select(m => m.mainTextureOffset.x).ToArray();
	}

	private static float[] Servings(params Food[] foods)
	{
		float[] sums = { foods.Sum(f => f.Fruits), foods.Sum(f => f.Proteins), foods.Sum(f => f.Vegetables), foods.Sum(f => f.Grains) };
		// Half the summed servings, capped at 0.5: 0.5 servings gives 0.25, and 1.5 gives 0.5.
		return sums.Select(s => Mathf.Min(0.5f, s * 0.5f)).ToArray();
	}

	private void AssertChart(params float[] expected)
	{
		float[] chart = Chart();
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(expected[i], chart[i], 4);
		}
	}
}
