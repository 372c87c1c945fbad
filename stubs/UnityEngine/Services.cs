// Stand-in for the Unity engine (not Unity's code): time, input, levels, resources, saved
// preferences, GUI, logging and 2D physics queries, as plainly as the game's scripts need them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		/// <summary>0 freezes game time: Update still runs, with deltaTime 0.</summary>
		public static float timeScale = 1;
		public static float timeSinceLevelLoad;
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static int loadedLevel;
		/// <summary>The level is built at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.scenes[index]); }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool fire1;
		public static bool GetButtonDown(string buttonName) { return fire1 && buttonName == "Fire1"; }
	}

	/// <summary>A plain mapping: a screen point is the world point of the same x and y.</summary>
	public class Camera
	{
		public static Camera main = new Camera();
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>Assets are the files under Resources/ beside the program, any ending; each is
	/// loaded once, as a Sprite, AudioClip or Material named after the file.</summary>
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) return null;
			Type type = systemTypeInstance ?? (files[0].EndsWith(".wav") ? typeof(AudioClip) : files[0].EndsWith(".mat") ? typeof(Material) : typeof(Sprite));
			string key = files[0] + type.Name;
			if (!loaded.ContainsKey(key))
			{
				loaded[key] = (Object)Activator.CreateInstance(type);
				loaded[key].name = Path.GetFileName(path);
			}
			return loaded[key];
		}
	}

	/// <summary>Kept in a file beside the program, so that what is saved outlives the run.</summary>
	public class PlayerPrefs
	{
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					if (File.Exists(file)) foreach (string line in File.ReadAllLines(file)) prefs[line.Split('\t')[0]] = line.Split('\t')[1];
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Prefs.ContainsKey(key) ? int.Parse(Prefs[key]) : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Prefs) lines.Add(p.Key + "\t" + p.Value);
			File.WriteAllLines(file, lines);
		}
	}

	/// <summary>A sign-in service, not rebuilt: no one is signed in here, so every report is kept
	/// to be shown and answered false.</summary>
	public static class Social
	{
		public static List<string> reported = new List<string>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reported.Add(achievementID + " " + progress);
			callback(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reported.Add(board + " " + score);
			callback(false);
		}
	}

	public static class GUI
	{
		/// <summary>What was drawn in this frame's OnGUI.</summary>
		public static List<string> texts = new List<string>();

		public static string TextField(Rect position, string text)
		{
			texts.Add(text);
			return text;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Physics2D
	{
		/// <summary>The colliders whose box comes within radius of the point.</summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in Engine.Colliders())
			{
				Vector3 at = c.transform.position;
				float dx = Math.Max(Math.Abs(point.x - at.x) - c.size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - at.y) - c.size.y / 2, 0);
				if (dx * dx + dy * dy <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
