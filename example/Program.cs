// The host's part: builds the scene on the engine stand-in and runs the game from typed commands,
// one a line, read from the file that the first argument names or from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string script = null;
		int width = 1280;
		int height = 720;
		int seed = 0;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "-screen-width")
			{
				width = int.Parse(args[++i], CultureInfo.InvariantCulture);
			}
			else if (args[i] == "-screen-height")
			{
				height = int.Parse(args[++i], CultureInfo.InvariantCulture);
			}
			else if (args[i] == "-seed")
			{
				seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
			}
			else
			{
				script = args[i];
			}
		}

		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Screen.SetResolution(width, height, false);
		UnityEngine.Random.seed = seed;
		Scene.Build();

		TextReader input = script != null ? File.OpenText(script) : Console.In;
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			if (!Run(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)))
			{
				break;
			}
		}
	}

	/// <summary>
	/// Carries out one command; false ends the run. A word starting with # begins a comment.
	/// </summary>
	public static bool Run(string[] words)
	{
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}

		switch (words[0])
		{
			case "mouse":
				Engine.MousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
				break;
			case "click":
				Engine.Click();
				Engine.Step();
				break;
			case "key":
				KeyCode[] keys = new KeyCode[words.Length - 1];
				for (int i = 1; i < words.Length; i++)
				{
					keys[i - 1] = Enum.Parse<KeyCode>(words[i], true);
				}
				Engine.PressKeys(keys);
				Engine.Step();
				break;
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "quit":
				return false;
			default:
				Console.Error.WriteLine("Unknown command: " + string.Join(" ", words));
				break;
		}
		return true;
	}
}
