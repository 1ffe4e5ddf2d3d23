using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The engine's state is static, as in a running game, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the program as a new process would, and plays it with the example's commands.</summary>
static class Play
{
	public static void Menu ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		AudioListener.pause = false;
		Global.lastScore = 0;
		Done_DestroyByContact.hitCont = 0;
		UnityPurchasing.approvePurchases = false;
		foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof (Purchaser).GetField (field, BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Program.Boot ();
	}

	/// <summary>The game, from the menu's Play button. Unless waves are wanted, they spawn nothing.</summary>
	public static Done_GameController Game (bool waves = false)
	{
		Menu ();
		Run ("click playBtnScript", "wait 0.02");
		Done_GameController game = Get<Done_GameController> ("GameController");
		game.showHur = waves;
		return game;
	}

	/// <summary>The commands' output, with what the game logs meanwhile.</summary>
	public static string Run (params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			foreach (string command in commands)
				output.Write (Program.Run (command));
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	public static GameObject Prefab (string name)
	{
		Done_GameController game = Get<Done_GameController> ("GameController");
		return Array.Find (game.hazards, h => h.name == name) ?? Array.Find (game.pickUps, p => p.name == name);
	}

	/// <summary>A hazard or pickup spawned as the waves spawn them, after the frame that starts it.</summary>
	public static GameObject Spawn (string name)
	{
		GameObject copy = UnityEngine.Object.Instantiate (Prefab (name));
		Run ("wait 0.02");
		return copy;
	}

	/// <summary>A one-row hurdle moved onto the plane, so that its middle cube hits it.</summary>
	public static string Crash ()
	{
		GameObject hurdle = Spawn ("Hurdle1");
		hurdle.transform.position = new Vector3 (0, 0, -23);
		return Run ("wait 0.04");
	}

	/// <summary>A run with this score that ends in three crashes, then the fail sequence.</summary>
	public static string Die (int score)
	{
		Global.dbScore = score;
		return Crash () + Crash () + Crash () + Run ("wait 1.3");
	}

	public static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();
}
