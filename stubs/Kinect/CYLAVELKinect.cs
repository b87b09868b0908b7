// Stand-in for the Kinect sensor and its runtime: no sensor is read. It replays skeleton frames from
// the text file that the environment variable CYLAVEL_KINECT_FRAMES names (the format is in the
// README); without that file Init fails as it would with no sensor plugged in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace CYLAVEL.Kinect
{
	public static class CYLAVELKinect
	{
		private const int SkeletonCount = 6;
		private const int JointCount = 20;

		private static List<NuiSkeletonFrame> m_Frames;
		private static int m_NextFrame;
		private static Vector4[][] m_Smoothed;

		public static Result Init()
		{
			m_Frames = null;
			string path = Environment.GetEnvironmentVariable("CYLAVEL_KINECT_FRAMES");
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return Result.NotInitialized;
			}

			m_Frames = new List<NuiSkeletonFrame>();
			foreach (string line in File.ReadAllLines(path))
			{
				m_Frames.Add(ParseFrame(line));
			}
			if (m_Frames.Count == 0)
			{
				m_Frames.Add(ParseFrame(""));
			}
			m_NextFrame = 0;
			m_Smoothed = new Vector4[SkeletonCount][];
			return Result.NoError;
		}

		public static void Uninit()
		{
			m_Frames = null;
		}

		/// <summary>
		/// Each call gives the next line of the file; after the last line the last frame repeats.
		/// </summary>
		public static Result NuiSkeletonGetNextFrame(uint millisecondsToWait, out NuiSkeletonFrame frame)
		{
			if (m_Frames == null)
			{
				frame = new NuiSkeletonFrame();
				return Result.NotInitialized;
			}

			frame = new NuiSkeletonFrame(m_Frames[Math.Min(m_NextFrame, m_Frames.Count - 1)]);
			++m_NextFrame;
			return Result.NoError;
		}

		/// <summary>
		/// Moves each tracked joint from its last smoothed place toward the new one, keeping
		/// Smoothing of the old; a joint or skeleton seen afresh starts where it is.
		/// </summary>
		public static Result NuiTransformSmooth(ref NuiSkeletonFrame frame, NuiTransformSmoothParameters parameters)
		{
			if (m_Frames == null)
			{
				return Result.NotInitialized;
			}

			for (int i = 0; i < SkeletonCount; ++i)
			{
				NuiSkeletonData data = frame.SkeletonData[i];
				if (data.eTrackingState == NuiSkeletonTrackingState.NotTracked)
				{
					m_Smoothed[i] = null;
					continue;
				}
				if (m_Smoothed[i] == null)
				{
					m_Smoothed[i] = (Vector4[])data.SkeletonPositions.Clone();
				}
				for (int j = 0; j < JointCount; ++j)
				{
					if (data.eSkeletonPositionTrackingState[j] == NuiSkeletonPositionTrackingState.NotTracked)
					{
						m_Smoothed[i][j].X = float.NaN;
						continue;
					}
					Vector4 last = m_Smoothed[i][j];
					Vector4 now = data.SkeletonPositions[j];
					if (!float.IsNaN(last.X))
					{
						now.X = last.X * parameters.Smoothing + now.X * (1 - parameters.Smoothing);
						now.Y = last.Y * parameters.Smoothing + now.Y * (1 - parameters.Smoothing);
						now.Z = last.Z * parameters.Smoothing + now.Z * (1 - parameters.Smoothing);
					}
					m_Smoothed[i][j] = now;
					data.SkeletonPositions[j] = now;
				}
			}
			return Result.NoError;
		}

		/// <summary>
		/// A line holds skeletons separated by ';', each a slot number and x y z for the twenty
		/// joints; "nan" marks a joint that is not tracked.
		/// </summary>
		private static NuiSkeletonFrame ParseFrame(string line)
		{
			NuiSkeletonFrame frame = new NuiSkeletonFrame();
			frame.SkeletonData = new NuiSkeletonData[SkeletonCount];
			foreach (string part in line.Split(';'))
			{
				string[] words = part.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
				{
					continue;
				}
				if (words.Length != 1 + JointCount * 3)
				{
					throw new FormatException("A skeleton needs a slot and " + JointCount * 3 + " numbers: " + part);
				}

				NuiSkeletonData data = new NuiSkeletonData();
				data.eTrackingState = NuiSkeletonTrackingState.PositionTracked;
				data.SkeletonPositions = new Vector4[JointCount];
				data.eSkeletonPositionTrackingState = new NuiSkeletonPositionTrackingState[JointCount];
				for (int j = 0; j < JointCount; ++j)
				{
					Vector4 joint = new Vector4();
					joint.X = float.Parse(words[1 + j * 3], CultureInfo.InvariantCulture);
					joint.Y = float.Parse(words[2 + j * 3], CultureInfo.InvariantCulture);
					joint.Z = float.Parse(words[3 + j * 3], CultureInfo.InvariantCulture);
					joint.W = 1;
					bool tracked = !float.IsNaN(joint.X) && !float.IsNaN(joint.Y) && !float.IsNaN(joint.Z);
					data.eSkeletonPositionTrackingState[j] = tracked ? NuiSkeletonPositionTrackingState.PositionTracked : NuiSkeletonPositionTrackingState.NotTracked;
					data.SkeletonPositions[j] = tracked ? joint : new Vector4();
				}
				data.Position = data.SkeletonPositions[0];
				frame.SkeletonData[int.Parse(words[0], CultureInfo.InvariantCulture)] = data;
			}
			return frame;
		}
	}
}
