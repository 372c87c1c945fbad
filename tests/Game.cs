using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as a player would, through its own moves.</summary>
static class Game
{
	static Dictionary<FieldInfo, object> fresh;

	static object Copy(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		return value is IList ? Activator.CreateInstance(value.GetType(), value) : value;
	}

	/// <summary>Starts a scene with the game's statics as a new run has them.</summary>
	public static void Start(string scene, params string[] options)
	{
		if (fresh == null)
		{
			fresh = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(PlayerData).Assembly.GetTypes())
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!type.IsNested && !f.IsLiteral && !f.IsInitOnly) fresh[f] = Copy(f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> field in fresh) field.Key.SetValue(null, Copy(field.Value));
		Time.timeScale = 1;
		Engine.errors.Clear();
		Social.reported.Clear();
		PlayerPrefs.DeleteAll();
		Scenes.Start(scene, options);
	}

	public static void Moves(params string[] lines)
	{
		foreach (string line in lines) Program.Move(line);
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	public static List<T> All<T>() where T : Component
	{
		List<T> found = new List<T>();
		foreach (GameObject o in Engine.Objects()) if (o.GetComponent<T>() != null) found.Add(o.GetComponent<T>());
		return found;
	}

	public static List<HealthScript> Monsters() { return All<HealthScript>(); }

	public static bool Ended() { return GameObject.Find("MenuAfterEnd") != null; }

	public static void RunUntil(Func<bool> done, float seconds = 60)
	{
		for (int i = 0; i < seconds / Engine.frameTime && !done(); i++) Engine.Step();
	}

	/// <summary>Kills every monster as it comes, through its own HealthScript, until the end.</summary>
	public static void KillUntilEnd()
	{
		RunUntil(() => { foreach (HealthScript m in Monsters()) Kill(m); return Ended(); }, 120);
	}

	public static void Kill(HealthScript monster)
	{
		monster.HP = 0;
		monster.CheckImAlive();
	}

	/// <summary>Aims a little above and ahead of the first monster and clicks, until the end.</summary>
	public static void ShootUntilEnd()
	{
		for (float t = 0; t < 120 && !Ended(); t += 0.3f)
		{
			List<HealthScript> monsters = Monsters();
			if (monsters.Count > 0) Moves("aim " + (monsters[0].transform.position.x - 10) + " " + (monsters[0].transform.position.y + 15), "click");
			Moves("wait 0.3");
		}
	}

	public static float Angle(Transform t)
	{
		return (float)(2 * Math.Atan2(t.rotation.z, t.rotation.w) * 180 / Math.PI);
	}
}
