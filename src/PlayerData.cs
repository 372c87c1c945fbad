using System.Collections.Generic;

/// <summary>
/// Shared state of the player and of the level being played; the menus set it before a level
/// loads.
/// </summary>
public static class PlayerData
{
	public static int EnemysNumber;
	public static int EnemysKilled;
	public static int hittedEnemys;
	public static int Shots;

	public static GameDifficulty levelDifficulty;
	public static int ActualSelectedLevel;
	public static int playerGameLevel = 1;
	public static int specialGameLevel1;
	public static int specialGameLevel2;
	public static int myActualGold;

	// By level, 0 to 30.
	public static List<GameDifficulty> LevelToDifficulty = new List<GameDifficulty>(new GameDifficulty[31]);
	public static List<bool> PerfectToLevel = new List<bool>(new bool[31]);

	public static UnitType myActualUnit;
	// By unit, 0 to 6, and by skill id, 0 to 20.
	public static int[] unitsLevel = new int[7];
	public static int[] skillsLevel = new int[21];
	public static TowerType myActualTower;

	public static bool pauseIsOn;
	public static bool audioIsMuted;
	public static List<int> endlessPoints = new List<int>();
}
