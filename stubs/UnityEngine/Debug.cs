// Stand-in for the Unity engine (headless, no rendering or sound): the log (standard output).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
