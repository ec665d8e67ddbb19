// The host: loads the splash and runs the game from one typed command a line, printing after each
// what the last GUI pass drew. Saved data lives in PlayerPrefs.prefs in the working directory.
using System;
using UnityEngine;

public static class Program {
	public static void Main() {
		Engine.Reset("PlayerPrefs.prefs");
		Scenes.Register();
		Engine.Load(0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit")
				break;
			if (line.Trim() == "")
				continue;
			Command(line);
			Console.WriteLine("--- screen");
			foreach (string drawn in Engine.screen)
				Console.WriteLine(drawn);
			GameObject cube = GameObject.Find("Cube");
			if (cube)
				Console.WriteLine("--- cube at " + cube.transform.position);
		}
	}

	/// <summary>wait S, click TEXT, hold A|D S or touch left|right S.</summary>
	public static void Command(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0]) {
		case "wait":
			Engine.Run(float.Parse(words[1]));
			break;
		case "click":
			string text = line.Trim().Substring(6).Trim();
			// The click lands in the next OnGUI pass; the screen shows what follows it.
			if (Engine.Click(text))
				Engine.Run(0.1f);
			else
				Console.WriteLine("no button " + text);
			break;
		case "hold":
			Hold(words[1] == "A" ? KeyCode.A : KeyCode.D, float.Parse(words[2]));
			break;
		case "touch":
			Input.mousePosition = new Vector3(words[1] == "left" ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2, 0);
			Hold(KeyCode.Mouse0, float.Parse(words[2]));
			break;
		default:
			Console.WriteLine("commands: wait S, click TEXT, hold A|D S, touch left|right S, quit");
			break;
		}
	}

	static void Hold(KeyCode key, float seconds) {
		Engine.keys.Add(key);
		Engine.Run(seconds);
		Engine.keys.Remove(key);
	}
}
