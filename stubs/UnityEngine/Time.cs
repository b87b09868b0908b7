// Stand-in for the Unity engine (headless, no rendering or sound): frame time.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return Engine.FrameCount * Engine.FrameTime; } }
	}
}
