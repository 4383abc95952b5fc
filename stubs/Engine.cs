// Stand-in for the Unity engine (Unity is not rebuilt here): the player loop that the host drives,
// scenes, time, input, saved prefs, the log and the scene view's gizmos.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine: the build's scene list and one frame at a time.</summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static (string name, Action build)[] scenes;
		public static float frameStep = 1f / 60;
		internal static List<Routine> routines = new List<Routine>(), fresh = new List<Routine>();
		internal static List<Object> doomed = new List<Object>();
		public static int loads;
		internal static int pending = -1;
		internal static double clock;
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Replaces every object with those of the scene at that index of the build.</summary>
		public static void Load(int index)
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			routines.Clear();
			fresh.Clear();
			doomed.Clear();
			loads++;
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			scenes[index].build();
		}

		public static void Frame()
		{
			Time.deltaTime = frameStep * Time.timeScale;
			clock += Time.deltaTime;
			// Awake runs here, at the start of a frame, for scripts on active objects. Unity calls
			// it inside AddComponent when the object is active.
			foreach (MonoBehaviour b in Live()) if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in Live()) if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Live()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner.gameObject.activeInHierarchy || (clock + 1e-6 >= r.resumeAt && !r.Step())) routines.Remove(r);
			}
			routines.AddRange(fresh);
			fresh.Clear();
			foreach (Object o in doomed) Kill(o);
			doomed.Clear();
			Input.pressedKey = KeyCode.None;
			Input.clicked = false;
			if (pending >= 0) { int index = pending; pending = -1; Load(index); }
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Kill(Object o)
		{
			// Only game objects are removed; a component given to Destroy stays on its object,
			// whereas Unity removes it.
			GameObject g = o as GameObject;
			if (g == null) return;
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.transform.children) Kill(child.gameObject);
		}

		/// <summary>Calls a script's message method if it has one, logging what it throws as the player does.</summary>
		public static void Call(Component c, string method, object value = null)
		{
			MethodInfo m = c.GetType().GetMethod(method, flags);
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); Console.Error.WriteLine("error: " + e.InnerException.Message); }
		}
	}

	class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator steps;
		public double resumeAt;

		public bool Step()
		{
			if (!steps.MoveNext()) return false;
			WaitForSeconds wait = steps.Current as WaitForSeconds;
			resumeAt = wait == null ? 0 : Engine.clock + wait.seconds;
			return true;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;
		public static bool quitRequested;
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void LoadLevel(string name) { Engine.pending = Array.FindIndex(Engine.scenes, s => s.name == name); }
		public static void LoadLevelAsync(int index) { LoadLevel(index); }
		public static void Quit() { quitRequested = true; }
		/// <summary>The system browser's stand-in.</summary>
		public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static KeyCode pressedKey;
		public static bool clicked;
		public static bool GetKeyDown(KeyCode key) { return key == pressedKey; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }
	}

	/// <summary>Saved settings, kept as key=value lines in the file the host opens.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		static string path;

		public static void Open(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] pair = line.Split('=');
				values[pair[0]] = int.Parse(pair[1]);
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			// Each change is written to the file at once. Unity keeps changes in memory until
			// PlayerPrefs.Save is called or the application quits.
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Debug
	{
		public static TextWriter log = TextWriter.Null;
		public static void Log(object message) { log.WriteLine(message); }
		/// <summary>
		/// Draws nothing, whereas Unity draws the ray in the scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	/// <summary>The scene view's stand-in: each sphere is printed.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius)
		{
			Console.WriteLine(FormattableString.Invariant($"gizmo sphere {color} at {center} radius {radius}"));
		}
	}
}
