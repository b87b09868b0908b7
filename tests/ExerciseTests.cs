using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExerciseTests : GameTest
{
	// Skeleton's fields in the sensor's joint order.
	private static readonly string[] Joints = ("Hips Spine CenterShoulders Head LeftShoulder LeftElbow LeftWrist LeftHand RightShoulder " +
		"RightElbow RightWrist RightHand LeftHip LeftKnee LeftAnkle LeftFoot RightHip RightKnee RightAnkle RightFoot").Split(' ');

	[Fact]
	public void EachExerciseCountsItsMoveAndNothingFromAPlayerStandingStill()
	{
		Start();
		Exercise[] prefabs = Level1.Metabolize.Exercises;
		Assert.Equal(7, prefabs.Length);
		foreach (Exercise prefab in prefabs)
		{
			Func<int, Vector3[]> move = prefab switch
			{
				ExerciseArmCircles => f => Circling(f, 0.1f, false),
				ExerciseDance => f => Shaken(f, 0.1f, 7, 11, 15, 19),
				ExerciseJogInPlace => f => f % 10 < 5 ? Standing() : Thighs(40, 0),
				ExerciseJump => f => Lifted(f % 10 < 5 ? 0 : 0.2f),
				ExerciseJumpingJacks => f => f % 10 < 5 ? Jack(0, -1) : Jack(40, 1),
				ExerciseSquats => f => f % 10 < 5 ? Standing() : Thighs(40, 40),
				_ => f => f % 10 < 5 ? Standing() : Trunk(90)
			};
			Assert.True(Count(prefab, 3.5f, move) >= 3, prefab.name);
			Assert.Equal(0, Count(prefab, 2.5f, f => Standing()));
		}
	}

	[Fact]
	public void SquatsCountBothThighsBentPastTheBendAngleOnceUntilBothStraightenAgain()
	{
		Start();
		Assert.Equal(1, Count<ExerciseSquats>(f => Thighs(26, 26)));
		Assert.Equal(0, Count<ExerciseSquats>(f => Thighs(26, 24)));
		Assert.Equal(1, Count<ExerciseSquats>(f => f % 10 < 5 ? Thighs(16, 16) : Thighs(30, 30)));
	}

	[Fact]
	public void JoggingCountsASecondInWhichALegRosePastTheBendAngleAndCameBackDown()
	{
		Start();
		Assert.Equal(1, Count<ExerciseJogInPlace>(f => f % 10 < 5 ? Standing() : Thighs(0, 21)));
		Assert.Equal(0, Count<ExerciseJogInPlace>(f => f % 10 < 5 ? Standing() : Thighs(0, 19)));
		Assert.Equal(0, Count<ExerciseJogInPlace>(f => Thighs(40, 0)));
	}

	[Fact]
	public void AJumpCountsWhenTheHipsRiseFiveCentimetresAndComeBackUnderHalfThat()
	{
		Start();
		Assert.Equal(1, Count<ExerciseJump>(f => Lifted(f < 5 ? 0 : f < 10 ? 0.055f : 0.02f)));
		Assert.Equal(0, Count<ExerciseJump>(f => Lifted(f < 5 ? 0 : f < 10 ? 0.045f : 0)));
		Assert.Equal(0, Count<ExerciseJump>(f => Lifted(f < 5 ? 0 : f < 10 ? 0.055f : 0.03f)));
	}

	[Fact]
	public void AToeTouchCountsATrunkBentPastTheBendAngleFromUnderTheStraightAngle()
	{
		Start();
		Assert.Equal(1, Count<ExerciseToeTouches>(f => f < 10 ? Standing() : Trunk(78)));
		Assert.Equal(0, Count<ExerciseToeTouches>(f => f < 10 ? Standing() : Trunk(76)));
		Assert.Equal(0, Count<ExerciseToeTouches>(f => f < 10 ? Trunk(75) : Trunk(90)));
	}

	[Fact]
	public void AJumpingJackCountsLegsSpreadPastTheirAngleWithTheArmsRaised()
	{
		Start();
		Assert.Equal(1, Count<ExerciseJumpingJacks>(f => Jack(26, 1)));
		Assert.Equal(0, Count<ExerciseJumpingJacks>(f => Jack(24, 1)));
		Assert.Equal(0, Count<ExerciseJumpingJacks>(f => Jack(40, 0)));
	}

	[Fact]
	public void DancingCountsASecondInWhichHandsAndFeetTravelledMoreThanTheRequiredDistance()
	{
		Start();
		Assert.Equal(1, Count<ExerciseDance>(f => Shaken(f, 0.15f, 7)));
		Assert.Equal(0, Count<ExerciseDance>(f => Shaken(f, 0.12f, 7)));
	}

	[Fact]
	public void ArmCirclesCountASecondOfHandTravelWithBothArmsHeldOutAlongTheShoulders()
	{
		Start();
		Assert.Equal(1, Count<ExerciseArmCircles>(f => Circling(f, 0.07f, false)));
		Assert.Equal(0, Count<ExerciseArmCircles>(f => Circling(f, 0.05f, false)));
		Assert.Equal(0, Count<ExerciseArmCircles>(f => Circling(f, 0.1f, true)));
	}

	/// <summary>
	/// Plays 1.5 seconds (one judging window) of the exercise's clone.
	/// </summary>
	private int Count<T>(Func<int, Vector3[]> pose) where T : Exercise
	{
		return Count(Level1.Metabolize.Exercises.OfType<T>().First(), 1.5f, pose);
	}

	/// <summary>
	/// Runs a clone of the exercise for player 1 as Metabolize does, posing player 1 each frame (the
	/// normalized skeleton hip-centred at ten units a metre, the world one in metres), and counts
	/// its successes.
	/// </summary>
	private int Count(Exercise prefab, float seconds, Func<int, Vector3[]> pose)
	{
		Exercise exercise = ((GameObject)UnityEngine.Object.Instantiate(prefab.gameObject)).GetComponent<Exercise>();
		exercise.Init(Game.ExerciseDisplayLeft, Game.Player1);
		int count = 0;
		exercise.Success += () => count++;
		for (int frame = 0; frame < seconds * 30; frame++)
		{
			Vector3[] joints = pose(frame);
			for (int i = 0; i < joints.Length; i++)
			{
				typeof(Skeleton).GetField(Joints[i]).SetValue(Game.Player1.Skeleton, (joints[i] - joints[0]) * 10);
				typeof(Skeleton).GetField(Joints[i]).SetValue(Game.Player1.WorldSkeleton, joints[i]);
			}
			Engine.Step();
		}
		exercise.gameObject.SetActive(false);
		return count;
	}

	// Poses in the sensor's space, built on the harness's standing body ---------------------------

	/// <summary>
	/// Thighs tilted forward by the given degrees from vertical.
	/// </summary>
	private static Vector3[] Thighs(float left, float right)
	{
		Vector3[] j = Standing();
		j[13] = j[12] + 0.45f * new Vector3(0, -Mathf.Cos(left * Mathf.Deg2Rad), -Mathf.Sin(left * Mathf.Deg2Rad));
		j[17] = j[16] + 0.45f * new Vector3(0, -Mathf.Cos(right * Mathf.Deg2Rad), -Mathf.Sin(right * Mathf.Deg2Rad));
		return j;
	}

	/// <summary>
	/// The trunk tilted forward by the given degrees from vertical.
	/// </summary>
	private static Vector3[] Trunk(float degrees)
	{
		Vector3[] j = Standing();
		j[1] = j[0] + 0.25f * new Vector3(0, Mathf.Cos(degrees * Mathf.Deg2Rad), -Mathf.Sin(degrees * Mathf.Deg2Rad));
		return j;
	}

	private static Vector3[] Lifted(float metres)
	{
		return Standing().Select(joint => joint + new Vector3(0, metres, 0)).ToArray();
	}

	/// <summary>
	/// Legs spread to the angle that ExerciseJumpingJacks measures (the acos of 1 minus the ankle's
	/// outward share); elbows raised out (1), lowered out (-1) or hanging (0).
	/// </summary>
	private static Vector3[] Jack(float legs, float arms)
	{
		Vector3[] j = Standing();
		float d = 1 - Mathf.Cos(legs * Mathf.Deg2Rad);
		j[14] = j[12] + 0.85f * new Vector3(-d, -Mathf.Sqrt(1 - d * d), 0);
		j[18] = j[16] + 0.85f * new Vector3(d, -Mathf.Sqrt(1 - d * d), 0);
		if (arms != 0)
		{
			j[5] = j[4] + new Vector3(-0.2f, 0.2f * arms, 0);
			j[9] = j[8] + new Vector3(0.2f, 0.2f * arms, 0);
		}
		return j;
	}

	/// <summary>
	/// The given joints moved sideways by the given metres every other frame.
	/// </summary>
	private static Vector3[] Shaken(int frame, float metres, params int[] limbs)
	{
		Vector3[] j = Standing();
		foreach (int limb in limbs)
		{
			j[limb].x += frame % 2 * metres;
		}
		return j;
	}

	/// <summary>
	/// Arms held out sideways with the hands circling at the given radius, 0.6 radians a frame; the
	/// left arm may hang instead.
	/// </summary>
	private static Vector3[] Circling(int frame, float radius, bool leftHangs)
	{
		Vector3[] j = Standing();
		Vector3 circle = radius * new Vector3(0, Mathf.Cos(frame * 0.6f), Mathf.Sin(frame * 0.6f));
		for (int side = leftHangs ? 1 : 0; side < 2; side++)
		{
			int shoulder = 4 + 4 * side;
			Vector3 arm = new Vector3(side == 0 ? -0.3f : 0.3f, 0, 0);
			j[shoulder + 1] = j[shoulder] + arm + circle / 2;
			j[shoulder + 3] = j[shoulder] + 2 * arm + circle;
		}
		return j;
	}
}
