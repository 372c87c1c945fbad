/*
 * Writes progress to PlayerPrefs, with booleans stored through PlayerPrefsX as 1 or 0, and reads
 * the achievements back into Achievements' flags. Each save writes one key from PlayerData's
 * current value, so PlayerData must be updated before the call. Keys are a name plus a number,
 * such as an achievement's number or a level.
 */
using UnityEngine;

/// <summary>
/// Keeps the player's progress in PlayerPrefs.
/// </summary>
public static class SaveAndLoad
{
	public static void SaveAchievements(AchievementName achievementName)
	{
		// The key uses the enum number: Shopaholic is 5, so its key is "Achievement5".
		PlayerPrefsX.SetBool("Achievement" + (int) achievementName, true);
	}

	/// <summary>
	/// A flag with no saved key loads as false.
	/// </summary>
	public static void LoadAchievements()
	{
		Achievements.endless = LoadAchievement(AchievementName.Endless);
		Achievements.eaglesEye = LoadAchievement(AchievementName.EaglesEye);
		Achievements.youCallThatHard = LoadAchievement(AchievementName.YouCallThatHard);
		Achievements.itsNotOverYet = LoadAchievement(AchievementName.ItsNotOverYet);
		Achievements.shopaholic = LoadAchievement(AchievementName.Shopaholic);
		Achievements.infiltrator = LoadAchievement(AchievementName.Infiltrator);
		Achievements.perfection = LoadAchievement(AchievementName.Perfection);
		Achievements.noMoreMonsters = LoadAchievement(AchievementName.NoMoreMonsters);
		Achievements.ultimateTower = LoadAchievement(AchievementName.UltimateTower);
		Achievements.withSpearInHand = LoadAchievement(AchievementName.WithSpearInHand);
		Achievements.crystalPower = LoadAchievement(AchievementName.CrystalPower);
		Achievements.woodForTheWin = LoadAchievement(AchievementName.WoodForTheWin);
	}

	private static bool LoadAchievement(AchievementName achievementName)
	{
		return PlayerPrefsX.GetBool("Achievement" + (int) achievementName, false);
	}

	public static void SaveSpecialGameLevel1()
	{
		PlayerPrefs.SetInt("specialGameLevel1", PlayerData.specialGameLevel1);
	}

	public static void SaveSpecialGameLevel2()
	{
		PlayerPrefs.SetInt("specialGameLevel2", PlayerData.specialGameLevel2);
	}

	public static void SaveUpdateLevelToDifficulty(int level)
	{
		// The difficulty is stored as its number: Normal 0, Hard 1, Endless 2.
		PlayerPrefs.SetInt("LevelToDifficulty" + level, (int) PlayerData.LevelToDifficulty[level]);
	}

	public static void SaveUpdatePerfectToLevel(int level)
	{
		PlayerPrefsX.SetBool("PerfectToLevel" + level, PlayerData.PerfectToLevel[level]);
	}

	public static void SaveEndlessPoints()
	{
		// [120, 85] is saved as "120,85"; an empty list as "".
		PlayerPrefs.SetString("endlessPoints", string.Join(",", PlayerData.endlessPoints));
	}

	/// <summary>
	/// Called last at every level end: saves what the end changed that the other calls do not.
	/// </summary>
	public static void CheckLastVersion()
	{
		PlayerPrefs.SetInt("playerGameLevel", PlayerData.playerGameLevel);
		PlayerPrefs.SetInt("myActualGold", PlayerData.myActualGold);
	}
}
