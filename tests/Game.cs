using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as a player would, through its own moves.</summary>
static class Game
{
	public static void Start(string scene, params string[] options)
	{
		PlayerData.EnemysKilled = PlayerData.hittedEnemys = PlayerData.Shots = 0;
		TowerScript.points = 0;
		Engine.errors.Clear();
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

	public static List<HealthScript> Monsters()
	{
		List<HealthScript> found = new List<HealthScript>();
		foreach (GameObject o in Engine.Objects()) if (o.tag == "Monster" && o.GetComponent<HealthScript>() != null) found.Add(o.GetComponent<HealthScript>());
		return found;
	}

	/// <summary>Aims a little above and ahead of the nearest monster and clicks, until the end menu
	/// shows or the time runs out.</summary>
	public static void ShootUntilEnd(float seconds = 120)
	{
		for (float t = 0; t < seconds && GameObject.Find("MenuAfterEnd") == null; t += 0.3f)
		{
			List<HealthScript> monsters = Monsters();
			if (monsters.Count > 0)
			{
				Vector3 at = monsters[0].transform.position;
				Moves("aim " + (at.x - 10) + " " + (at.y + 15), "click");
			}
			Moves("wait 0.3");
		}
	}
}
