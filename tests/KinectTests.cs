/*
 * Drives the game from scripted sensor frames and checks how bodies become players, how a raised
 * hand steers Player1's cursor and which food bar's active border lights. Each test passes Start a
 * list of frame strings built with Body, where several bodies in one frame are joined by ";". It
 * then advances time with Play waits or Engine.Step and asserts on Player1 and Player2. The waits
 * are sized so that each assertion lands inside a particular stretch of the script.
 */
using System.Linq;
using System.Reflection;
using CYLAVEL.Kinect;
using UnityEngine;
using Xunit;

public class KinectTests : GameTest
{
	[Fact]
	public void ARaisedHandSteersPlayer1sCursorAndASecondBodyBecomesPlayer2()
	{
		Vector3[] leftRaised = Standing();
		// Puts joint 7 beside joint 4 at the same height and 0.3 in front of it, a pose that later
		// sends the cursor to x 320.
		leftRaised[7] = leftRaised[4] + new Vector3(-0.0625f, 0, -0.3f);
		// Ten frames with the hand at a 0.0625 offset, twenty at 0, twenty with the left pose,
		// then one final frame that adds body 3 standing one metre to the side.
		Start(Enumerable.Repeat(Body(0, RightHandRaised(0.0625f)), 10)
			.Concat(Enumerable.Repeat(Body(0, RightHandRaised(0)), 20))
			.Concat(Enumerable.Repeat(Body(0, leftRaised), 20))
			.Append(Body(0, leftRaised) + ";" + Body(3, Beside(Standing(), 1))).ToArray());
		Assert.False(Game.MouseMode);
		Assert.True(Game.Kinected);

		Play("wait 0.3");
		// A 0.0625 offset puts the cursor at about 960, that is 320 pixels right of the 640
		// centre, with y at 360.
		Assert.InRange(Game.Player1.Cursor.HandPosition.x, 959, 960);
		Assert.Equal(360, Game.Player1.Cursor.HandPosition.y);
		Assert.True(ActiveBorder(Game.FoodBarLeft));
		Assert.False(ActiveBorder(Game.FoodBarRight));

		Engine.Step();
		// One step after the offset drops to 0 the cursor sits strictly between 640 and 960, so it
		// eases toward its target rather than jumping there.
		Assert.InRange(Game.Player1.Cursor.HandPosition.x, 641, 959);
		Play("wait 0.6");
		Assert.Equal(640, Game.Player1.Cursor.HandPosition.x);

		Play("wait 0.7");
		Assert.Equal(new Vector2(320, 360), Game.Player1.Cursor.HandPosition);
		// Player2's skeleton stays at zero until a second body appears in the final frame.
		Assert.Equal(Vector3.zero, Game.Player2.Skeleton.Head);

		Play("wait 0.1");
		Assert.True(ActiveBorder(Game.FoodBarRight));
		Assert.True(Game.Player2.Skeleton.Head != Vector3.zero);
		// Body 3 stands +1 on the sensor x axis but ends up at -1 relative to Player1 in world
		// space, because world space mirrors x.
		Assert.Equal(-1, Game.Player2.WorldSkeleton.Hips.x - Game.Player1.WorldSkeleton.Hips.x, 3);
	}

	[Fact]
	public void SquattingWhileTheAlienDigestsCountsTheSquatsAndWearsTheTableFoodDown()
	{
		Vector3[] squat = Standing();
		// Moves joints 13 and 17 down and forward of joints 12 and 16, giving the squatting pose.
		squat[13] = squat[12] + new Vector3(0, -0.35f, -0.3f);
		squat[17] = squat[16] + new Vector3(0, -0.35f, -0.3f);
		// One cycle is 15 standing frames followed by 15 squatting frames, and twenty cycles are
		// chained into one script.
		string[] cycle = Enumerable.Repeat(Body(0, Standing()), 15).Concat(Enumerable.Repeat(Body(0, squat), 15)).ToArray();
		Start(Enumerable.Repeat(cycle, 20).SelectMany(lines => lines).ToArray());
		Exercise squats = Level3.Metabolize.Exercises.OfType<ExerciseSquats>().First();
		// Leaves squats as the only exercise, so the metabolize stage cannot pick a different one.
		Level3.Metabolize.Exercises = new Exercise[] { squats };
		squats.gameObject.AddComponent<Probe>();

		// The two M presses bracket the keyboard and mouse steps, and MouseMode is false again
		// once the stage is reached. The two right arrows move on to Level 3 and the down arrow
		// ends its intro.
		Play("key M", "key RightArrow", "key RightArrow", "key DownArrow", "wait 0.2");
		Assert.Same(Level3.FoodSelect, Level3.CurrentStage);
		Carry(LeftFood, Table);
		Food food = Game.Table.GetFoods().Single();
		int cost = food.Cost;
		Play("mouse " + EatNow, "wait 1.2", "key M");
		Assert.Same(Level3.Metabolize, Level3.CurrentStage);
		Assert.False(Game.MouseMode);

		int successes = 0;
		// Subscribes on the component the Probe recorded when it woke, not on the squats reference
		// taken before play.
		Probe.Awoken[0].GetComponent<ExerciseSquats>().Success += () => successes++;
		Play("wait 2");
		Assert.Equal(2, successes);
		// Two counted squats lower the food's Cost by exactly two, one per success.
		Assert.Equal(cost - 2, food.Cost);
	}

	[Fact]
	public void BodiesAreMirroredIntoFloorSpaceAndRescaledToFixedBonesAroundTheHips()
	{
		// Scales the standing pose by 1.5 and shifts it, so the local-skeleton checks below show
		// that bone lengths do not depend on body size.
		Vector3[] tall = Standing().Select(joint => joint * 1.5f + new Vector3(0.5f, 0.2f, 0)).ToArray();
		Start(Body(0, tall));

		NuiSkeletonData data = new NuiSkeletonData { SkeletonPositions = new CYLAVEL.Kinect.Vector4[20] };
		data.SkeletonPositions[0].Vector3 = new Vector3(1, 0, 2);
		// With a floor of Y 1 and W 1, the point (1,0,2) comes back as (-1,1,-2): x and z change
		// sign and y gains 1.
		object[] args = { data, new CYLAVEL.Kinect.Vector4 { Y = 1, W = 1 } };
		typeof(LevelManager).GetMethod("ConvertToWorldSpace", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Game, args);
		Assert.True(new Vector3(-1, 1, -2) == ((NuiSkeletonData)args[0]).SkeletonPositions[0].Vector3);

		Skeleton world = Game.Player1.WorldSkeleton, local = Game.Player1.Skeleton;
		Assert.True(new Vector3(-tall[3].x, tall[3].y, -tall[3].z) == world.Head, world.Head.ToString());
		// The local skeleton is centred on the hips and uses fixed bone lengths of 2.5, 3 and 4.2
		// whatever the body's size, which puts the head at a height of 10.6.
		Assert.True(Vector3.zero == local.Hips, local.Hips.ToString());
		Assert.Equal(2.5f, Vector3.Distance(local.Spine, local.Hips), 4);
		Assert.Equal(3, Vector3.Distance(local.Head, local.CenterShoulders), 4);
		Assert.Equal(10.6f, local.Head.y, 3);
		Assert.Equal(4.2f, Vector3.Distance(local.LeftKnee, local.LeftHip), 4);
	}

	[Fact]
	public void OnlyAHandAboveTheHipsTakesTheCursorWhichPinsAtTheEdgeAndPlayersKeepTheirBodies()
	{
		Vector3[] low = Standing(), high = RightHandRaised(0.2f), both = RightHandRaised(0.0625f);
		// Drops joint 11 below and in front of joint 8, a hand that would steer the cursor if it
		// counted.
		low[11] = low[8] + new Vector3(0.2f, -0.55f, -0.3f);
		both[7] = both[4] + new Vector3(-0.0625f, 0, -0.3f);
		// This body stands at -1, which is +1 in mirrored world space, and it is listed before
		// body 1 in each shared frame.
		string other = Body(0, Beside(Standing(), -1));
		Start(Enumerable.Repeat(Body(1, low), 5)
			.Concat(Enumerable.Repeat(Body(1, high), 10))
			.Concat(Enumerable.Repeat(other + ";" + Body(1, both), 15))
			.Append(other).ToArray());

		Play("wait 0.1");
		// Staying left of centre shows the lowered hand took no control. The 0.2 offset that
		// follows pins the cursor at the 1280 edge.
		Assert.InRange(Game.Player1.Cursor.HandPosition.x, 0, 639);
		Play("wait 0.3");
		Assert.Equal(1280, Game.Player1.Cursor.HandPosition.x);
		Assert.True(ActiveBorder(Game.FoodBarLeft));
		Assert.False(ActiveBorder(Game.FoodBarRight));

		Play("wait 0.5");
		// With both hands raised the cursor shows the right hand's 960, not the left hand's 320.
		Assert.Equal(960, Game.Player1.Cursor.HandPosition.x);
		Assert.True(ActiveBorder(Game.FoodBarRight));
		Assert.Equal(0, Game.Player1.WorldSkeleton.Hips.x, 3);
		Assert.Equal(1, Game.Player2.WorldSkeleton.Hips.x, 3);

		Play("wait 0.1");
		// When body 1 leaves, the left border goes dark, yet Player1 keeps its last world position
		// of 0.
		Assert.False(ActiveBorder(Game.FoodBarLeft));
		Assert.True(ActiveBorder(Game.FoodBarRight));
		Assert.Equal(0, Game.Player1.WorldSkeleton.Hips.x, 3);
	}

	private static Vector3[] Beside(Vector3[] joints, float metres)
	{
		return joints.Select(joint => joint + new Vector3(metres, 0, 0)).ToArray();
	}

	private static bool ActiveBorder(FoodBar bar)
	{
		// A bar counts as active while its PlayerActiveBorder child object is active.
		return bar.transform.FindChild("PlayerActiveBorder").gameObject.activeSelf;
	}
}
