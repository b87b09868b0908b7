// Stand-in for the Unity engine (headless, no rendering or sound): the application (quitting).
namespace UnityEngine
{
	public static class Application
	{
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}
}
