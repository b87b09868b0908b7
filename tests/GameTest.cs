using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the scene as the host does and plays it with the host's typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	// Where things lie on the 1280 by 720 screen (README).
	protected const string LeftFood = "208 360", RightFood = "1072 360", Mouth = "640 468", EatNow = "640 36";
	protected const string NewFood1 = "208 108", Table = "640 144";

	private readonly TextWriter m_Out = Console.Out;
	private StringWriter m_Log = new StringWriter();
	private string m_Frames;

	protected LevelManager Game
	{
		get { return LevelManager.Instance; }
	}

	protected Level1 Level1
	{
		get { return (Level1)Game.Level1; }
	}

	protected Level2 Level2
	{
		get { return (Level2)Game.Level2; }
	}

	protected Level3 Level3
	{
		get { return (Level3)Game.Level3; }
	}

	protected Level4 Level4
	{
		get { return (Level4)Game.Level4; }
	}

	/// <summary>
	/// What the game printed since the start or the last ClearLog.
	/// </summary>
	protected string Log
	{
		get { return m_Log.ToString(); }
	}

	/// <summary>
	/// Builds the scene and runs its first frame; with frame lines the sensor stand-in replays them.
	/// </summary>
	protected void Start(params string[] frames)
	{
		Dispose();
		m_Frames = null;
		if (frames.Length > 0)
		{
			m_Frames = Path.GetTempFileName();
			File.WriteAllLines(m_Frames, frames);
		}
		Environment.SetEnvironmentVariable("CYLAVEL_KINECT_FRAMES", m_Frames);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut(m_Log);
		Probe.Awoken.Clear();
		Engine.Reset();
		Scene.Build();
		Engine.Step();
	}

	protected void Play(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command.Split(' '));
		}
	}

	protected void ClearLog()
	{
		m_Log = new StringWriter();
		Console.SetOut(m_Log);
	}

	/// <summary>
	/// Ends Level 1's intro and waits until food selection has filled the bars.
	/// </summary>
	protected void SkipIntro()
	{
		Play("key DownArrow", "wait 0.5");
	}

	/// <summary>
	/// Hovers the mouse on a food to take it, then on a drop target to let it go there.
	/// </summary>
	protected void Carry(string from, string to)
	{
		Play("mouse " + from, "wait 1.2", "mouse " + to, "wait 1.2");
	}

	public void Dispose()
	{
		Console.SetOut(m_Out);
		Environment.SetEnvironmentVariable("CYLAVEL_KINECT_FRAMES", null);
		if (m_Frames != null)
		{
			File.Delete(m_Frames);
		}
	}

	// Sensor skeletons ---------------------------------------------------------------------------

	/// <summary>
	/// A body standing 2.5 m from the sensor, hips at its height, arms down, in the sensor's joint
	/// order (HipCenter, Spine, ShoulderCenter, Head, then left arm, right arm, left leg, right leg).
	/// </summary>
	protected static Vector3[] Standing()
	{
		return new Vector3[]
		{
			new Vector3(0, 0, 2.5f), new Vector3(0, 0.25f, 2.5f), new Vector3(0, 0.5f, 2.5f), new Vector3(0, 0.75f, 2.5f),
			new Vector3(-0.2f, 0.45f, 2.5f), new Vector3(-0.25f, 0.15f, 2.5f), new Vector3(-0.27f, -0.1f, 2.5f), new Vector3(-0.28f, -0.18f, 2.5f),
			new Vector3(0.2f, 0.45f, 2.5f), new Vector3(0.25f, 0.15f, 2.5f), new Vector3(0.27f, -0.1f, 2.5f), new Vector3(0.28f, -0.18f, 2.5f),
			new Vector3(-0.1f, -0.05f, 2.5f), new Vector3(-0.1f, -0.5f, 2.5f), new Vector3(-0.1f, -0.9f, 2.5f), new Vector3(-0.1f, -0.95f, 2.4f),
			new Vector3(0.1f, -0.05f, 2.5f), new Vector3(0.1f, -0.5f, 2.5f), new Vector3(0.1f, -0.9f, 2.5f), new Vector3(0.1f, -0.95f, 2.4f)
		};
	}

	/// <summary>
	/// One skeleton of a frames line: its slot, then x y z of each joint.
	/// </summary>
	protected static string Body(int slot, Vector3[] joints)
	{
		List<string> words = new List<string> { slot.ToString(CultureInfo.InvariantCulture) };
		foreach (Vector3 joint in joints)
		{
			words.Add(joint.x.ToString("R", CultureInfo.InvariantCulture));
			words.Add(joint.y.ToString("R", CultureInfo.InvariantCulture));
			words.Add(joint.z.ToString("R", CultureInfo.InvariantCulture));
		}
		return string.Join(" ", words);
	}

	/// <summary>
	/// A standing body whose right hand is raised and held dx right of its shoulder.
	/// </summary>
	protected static Vector3[] RightHandRaised(float dx)
	{
		Vector3[] joints = Standing();
		joints[11] = joints[8] + new Vector3(dx, 0, -0.3f);
		return joints;
	}
}

/// <summary>
/// Added to a prefab, it is copied into every clone, and so finds the clones.
/// </summary>
public class Probe : MonoBehaviour
{
	public static List<Probe> Awoken = new List<Probe>();

	void Awake()
	{
		Awoken.Add(this);
	}
}
