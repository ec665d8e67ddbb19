using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a new engine with the scripts' statics as at a program
/// start, a seeded Random and the output kept for the test to read.
/// </summary>
static class Game {
	public static StringWriter log;

	public static void Start(string prefsFile = null) {
		MainMenuManager.currentState = MainMenuManager.mainMenuState.main;
		CubeController.isDeathEvent = false;
		FallingObjController._lock = false;
		ModelSwitcher.currentModel = 0;
		ModelSwitcher.steering = 1;
		Engine.Reset(prefsFile);
		UnityEngine.Random.seed = 7;
		Scenes.Register();
		Engine.Load(0);
		log = new StringWriter();
		Console.SetOut(log);
	}

	public static void Do(params string[] commands) {
		foreach (string command in commands)
			Program.Command(command);
	}

	/// <summary>The splash's 8 seconds, then the menu.</summary>
	public static void ToMenu() { Do("wait 8.1"); }
	public static void ToRun() { ToMenu(); Do("click START!", "wait 0.1"); }

	public static string Screen { get { return string.Join("\n", Engine.screen); } }

	public static int Count(string text) { return log.ToString().Split(text).Length - 1; }

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static List<GameObject> All(string tag) { return Engine.objects.FindAll(g => g.tag == tag && !g.destroyed); }

	/// <summary>The cube's angle round the path, in degrees: 0 on line 0, 30 on line 1.</summary>
	public static float CubeAngle() {
		Vector3 p = GameObject.Find("Cube").transform.position;
		return Mathf.Atan2(-p.z, -p.y) * Mathf.Rad2Deg;
	}

	/// <summary>One turn onto line 1, where only crystals come, so the run can't crash.</summary>
	public static void ToSafeLine() { Do("hold D 0.3", "wait 0.2"); }
}
