// The host's part, which Unity's player does for a built game: loads the build's scenes, runs 60
// frames a second and turns typed commands into clicks, taps, key presses and waits.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Debug.log = new StreamWriter("log.txt") { AutoFlush = true };
		Start("prefs.txt");
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>Opens the saved prefs and loads scene 0, as a start of the game does.</summary>
	public static void Start(string prefs)
	{
		PlayerPrefs.Open(prefs);
		Application.quitRequested = false;
		Engine.scenes = Scenes.list;
		Engine.Load(0);
		Run(1);
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames && !Application.quitRequested; i++)
		{
			int loads = Engine.loads;
			Engine.Frame();
			if (loads == Engine.loads) continue;
			Console.WriteLine("scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\"");
			i--; // a scene that is loaded gets its first frame within the same command
		}
		if (Application.quitRequested) Console.WriteLine("quit");
	}

	/// <summary>Carries out one typed command; all but show and gizmos then run a frame.</summary>
	public static void Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		GameObject target = GameObject.Find(arg);
		switch (words[0])
		{
			case "click":
				if (target && target.GetComponent<Button>()) target.GetComponent<Button>().Click();
				else if (target && target.GetComponent<Toggle>()) target.GetComponent<Toggle>().Click();
				else { Console.WriteLine("no button or toggle named " + arg); return; }
				break;
			case "wait":
				float seconds;
				if (!float.TryParse(arg, out seconds)) { Console.WriteLine("wait takes seconds, e.g. wait 1.5"); return; }
				Run((int)Math.Round(seconds / Engine.frameStep));
				return;
			case "fire":
				Input.clicked = true;
				break;
			case "aim":
				GameObject player = GameObject.Find("player");
				if (!player || !target) { Console.WriteLine("no player or no object named " + arg); return; }
				player.transform.rotation = Quaternion.LookRotation(target.transform.position - player.transform.position);
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(arg, out key)) { Console.WriteLine("no key " + arg); return; }
				Input.pressedKey = key;
				break;
			case "show":
				foreach (GameObject g in Engine.objects)
				{
					if (g.activeInHierarchy) Console.WriteLine(g.name + " " + g.transform.position + ": " + string.Join(", ", g.GetComponents<Component>()));
				}
				return;
			case "gizmos":
				foreach (GameObject g in Engine.objects.ToArray())
				{
					if (g.activeInHierarchy) foreach (Component c in g.GetComponents<Component>()) Engine.Call(c, "OnDrawGizmos");
				}
				return;
			case "":
				return;
			default:
				Console.WriteLine("unknown command " + words[0] + " (click, wait, fire, aim, key, show, gizmos)");
				return;
		}
		Run(1);
	}
}
