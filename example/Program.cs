// The program's start. It plays the engine's part: registers the game's assets and scenes, loads
// the game, runs its frames for the seconds of game time given, types the player's name from
// standard input when the name is asked for, prints the labels on screen, and quits as closing
// the window would.
//   dotnet run --project example -- [seconds] [scoreboard address]
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 120;
		Scenes.Register(args.Length > 1 ? args[1] : null);
		Application.LoadLevel("Game");
		for (float time = 0; time < seconds; time += Scenes.FrameTime)
		{
			Host.Frame(Scenes.FrameTime);
			if (Application.loadedLevelName == "PlayerSetup")
			{
				Console.Write("Your name: ");
				string name = Console.ReadLine();
				if (name == null) break;
				GameObject.Find("Name Label").GetComponent<UILabel>().text = name;
				UnityEngine.Object.FindObjectOfType<EnterNameController>().SaveName();
			}
		}
		// What the screen shows at the end.
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
			Console.WriteLine(label.name + ": " + label.text);
		Host.Quit();
	}
}
