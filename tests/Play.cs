using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the game through the example's own scene code, each test with a seed and a save folder
// of its own, and runs its frames.
static class Play
{
	// Unless a test gives one, the scoreboard address is a closed port on this machine.
	public static void Game(int seed = 1, string scoreBoard = "http://127.0.0.1:1/ScoreBoard/api/")
	{
		UnityEngine.Random.seed = seed;
		Time.timeScale = 1;
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Application.dataPath = Path.Combine(folder, "Data");
		PlayerPrefs.SetString("PlayerName", "Tester");
		GalaxyMap.ShowGalaxyMap(false);
		Scenes.Register(scoreBoard);
		Load();
	}

	public static void Load()
	{
		Application.LoadLevel("Game");
		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Host.Frame(Scenes.FrameTime);
	}

	public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds / Scenes.FrameTime)); }

	public static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	public static T Field<T>(object o, string name)
	{
		for (Type t = o.GetType(); ; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) return (T)f.GetValue(o);
		}
	}

	public static T[] All<T>() where T : UnityEngine.Object { return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T)); }
}
