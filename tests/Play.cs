using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the game's static state and the engine, so they run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Drives the start's level scene by its commands, each test from a fresh scene and cleared prefs.
/// </summary>
static class Play
{
	public static void Level (int level)
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		MyGlobalVariables.Reset ();
		MyGlobalVariables.levelFailCounter = 0;
		EngineStandIn.log.Clear ();
		LevelScene.Start (level);
	}

	/// <summary>
	/// The level started and its objective dialogue closed with OK.
	/// </summary>
	public static void Begin (int level)
	{
		Level (level);
		Run ("wait 1.1", "click UIHandler OkButtonClicked");
	}

	public static void Run (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	public static GameObject Find (string name)
	{
		return EngineStandIn.objects.First (o => o.name == name);
	}

	public static T Get<T> (string name) where T : Component
	{
		return Find (name).GetComponent<T> ();
	}

	public static bool Shown (string name)
	{
		return Find (name).activeInHierarchy;
	}

	public static string Text (string name)
	{
		return Get<Text> (name).text;
	}

	public static bool Logged (string part)
	{
		return EngineStandIn.log.Any (line => line.Contains (part));
	}

	/// <summary>
	/// The indices of the first-person controls shown, comma separated.
	/// </summary>
	public static string Controls ()
	{
		return string.Join (",", Enumerable.Range (0, 15).Where (i => Shown ("Control" + i)));
	}
}
