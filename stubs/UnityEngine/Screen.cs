// Stand-in for the Unity engine (headless, no rendering or sound): the screen size and cursor flag.
namespace UnityEngine
{
	public static class Screen
	{
		private static int s_Width = 1280;
		private static int s_Height = 720;
		private static bool s_ShowCursor = true;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }

		public static bool showCursor
		{
			get { return s_ShowCursor; }
			set { s_ShowCursor = value; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}

		internal static void Reset()
		{
			s_Width = 1280;
			s_Height = 720;
			s_ShowCursor = true;
		}
	}
}
