/*
 * Tracks twelve achievement flags in static fields, unlocks them, and shows their state in the UI.
 * SetAchievementByName sets one flag and saves it, and asks PlayerActions to show an unlock popup
 * only when the prefs key for that achievement is not yet set. SetAchievements reloads the flags
 * through SaveAndLoad, then for each set flag turns its icon green and reports full progress to
 * the Social API. ResetAchievementsIcons turns all twelve icons red and clears the in-memory
 * flags. The icon objects, the prefs keys and the sprite names all use the enum's integer value or
 * member name, so the enum must match the scene.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class Achievements 
{
	/// <summary>
	/// One flag per achievement. SetAchievementByName sets them, SaveAndLoad is expected to fill
	/// them on load, SetAchievements reads them, and ResetAchievementsStatics clears all twelve.
	/// </summary>
	public static bool endless 	= false;
	public static bool eaglesEye = false;
	public static bool youCallThatHard = false;
	public static bool itsNotOverYet 	= false;
	public static bool shopaholic 	= false;
	public static bool infiltrator 	= false;
	public static bool perfection 	= false;
	public static bool noMoreMonsters 	= false;
	public static bool ultimateTower 	= false;
	public static bool withSpearInHand	= false;
	public static bool crystalPower	= false;
	public static bool woodForTheWin	= false;

	public static void SetAchievementByName(AchievementName achievementName)
	{
		// The popup is gated on the stored prefs key, not on the static flag, so re-earning a
		// saved achievement shows no popup. The flag is still set and saved again below.
		if (!DoIHaveThisAchievement(achievementName))
		{
			PlayerActions.achievementName = achievementName;
			PlayerActions.showAchievementUnlock = true;
		}
		
		// An enum value without a case here sets no flag but still reaches the save call.
		switch (achievementName)
		{
		case AchievementName.Endless:
			endless = true;
			break;
			
		case AchievementName.EaglesEye:
			eaglesEye = true;
			break;
			
		case AchievementName.YouCallThatHard:
			youCallThatHard = true;
			break;
			
		case AchievementName.ItsNotOverYet:
			itsNotOverYet = true;
			break;
			
		case AchievementName.Shopaholic:
			shopaholic = true;
			break;
			
		case AchievementName.Infiltrator:
			infiltrator = true;
			break;
			
		case AchievementName.Perfection:
			perfection = true;
			break;
			
		case AchievementName.NoMoreMonsters:
			noMoreMonsters = true;
			break;
			
		case AchievementName.UltimateTower:
			ultimateTower = true;
			break;
		
		case AchievementName.WithSpearInHand:
			withSpearInHand = true;
			break;
		case AchievementName.CrystalPower:
			crystalPower = true;
			break;
		case AchievementName.WoodForTheWin:
			woodForTheWin = true;
			break;
		}	
		// Runs on every call, including repeats of an achievement already held.
		SaveAndLoad.SaveAchievements(achievementName);
	}
	
	
	public static void ResetAchievementsStatics()
	{
		endless 	= false;
		eaglesEye = false;
		youCallThatHard = false;
		itsNotOverYet 	= false;
		shopaholic 	= false;
		infiltrator 	= false;
		perfection 	= false;
		noMoreMonsters 	= false;
		ultimateTower 	= false;
		withSpearInHand	= false;
		crystalPower	= false;
		woodForTheWin	= false;
	}
	
	public static void SetAchievements()
	{
		// Must run before the checks below, since they read the flags this load fills.
		SaveAndLoad.LoadAchievements();

			if(endless)
		{
			SetGreenAchievement(AchievementName.Endless);
			// Reports 100 percent, meaning fully unlocked. The callback is empty, so a failed
			// report is ignored and is only retried on the next SetAchievements call.
			Social.ReportProgress("ACHIEVEMENT_ID_ENDLESS", 100.0d, (bool success) => {
			});
		}	
		if(eaglesEye)
		{
			SetGreenAchievement(AchievementName.EaglesEye);
			Social.ReportProgress("ACHIEVEMENT_ID_EAGLES_EYE", 100.0d, (bool success) => {
			});
		}
		if(youCallThatHard)
		{
			SetGreenAchievement(AchievementName.YouCallThatHard);
			Social.ReportProgress("ACHIEVEMENT_ID_YOU_CALL_THAT_HARD", 100.0d, (bool success) => {
			});
		}
		if(itsNotOverYet)
		{
			SetGreenAchievement(AchievementName.ItsNotOverYet);
			Social.ReportProgress("ACHIEVEMENT_ID_ITS_NOT_OVER_YET", 100.0d, (bool success) => {
			});
		}
		if(shopaholic)
		{
			SetGreenAchievement(AchievementName.Shopaholic);
			Social.ReportProgress("ACHIEVEMENT_ID_SHOPAHOLIC", 100.0d, (bool success) => {
			});
		}
		if(infiltrator)
		{
			SetGreenAchievement(AchievementName.Infiltrator);
			Social.ReportProgress("ACHIEVEMENT_ID_INFILTRATOR", 100.0d, (bool success) => {
			});
		}
		if(perfection)
		{
			SetGreenAchievement(AchievementName.Perfection);
			Social.ReportProgress("ACHIEVEMENT_ID_PERFECTION", 100.0d, (bool success) => {
			});
		}
		if(noMoreMonsters)
		{
			SetGreenAchievement(AchievementName.NoMoreMonsters);
			Social.ReportProgress("ACHIEVEMENT_ID_NO_MORE_MONSTERS", 100.0d, (bool success) => {
			});
		}
		if(ultimateTower)
		{
			SetGreenAchievement(AchievementName.UltimateTower);
			Social.ReportProgress("ACHIEVEMENT_ID_ULTIMATE_TOWER", 100.0d, (bool success) => {
			});
		}
		if(withSpearInHand)
		{
			SetGreenAchievement(AchievementName.WithSpearInHand);
			Social.ReportProgress("ACHIEVEMENT_ID_WITH_SPEAR_IN_HAND", 100.0d, (bool success) => {
			});
		}
		if(crystalPower)
		{
			SetGreenAchievement(AchievementName.CrystalPower);
			Social.ReportProgress("ACHIEVEMENT_ID_CRYSTAL_POWER", 100.0d, (bool success) => {
			});
		}
		if(woodForTheWin)
		{
			SetGreenAchievement(AchievementName.WoodForTheWin);
			Social.ReportProgress("ACHIEVEMENT_ID_WOOD_FOR_THE_WIN", 100.0d, (bool success) => {
			});
		}
	}
	
	public static void ResetAchievementsIcons()
	{
		// Runs from 1 to 12 inclusive to match the "Achievement1".."Achievement12" objects listed
		// below. Each object must exist in the scene, or Find returns null and the line throws.
		for (int i = 1; i <= 12; i++)
		{
			GameObject.Find("Achievement"+ i).GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("Achievements/redMark", typeof(Sprite)) as Sprite;
		}
		// Only in-memory flags are cleared. Nothing in this method writes to storage.
		ResetAchievementsStatics();
	}
	/*
	 * 
	 *  1 Endless
	 *  2 Eagle'sEye
	 *  3 YouCallThatHard
	 *  4 It'sNotOverYet
	 *  5 Shopaholic
	 *  6 Infiltrator
	 *  7 Perfection
	 *  8 No More Monsters
	 *  9 Ultimate Tower
	 * 	10 With Spear in Hand
	 * 	11 Crystal Power
	 * 	12 Wood for the WIN
	 */
	
	
	
	// Check achievement prefs
	private static bool DoIHaveThisAchievement(AchievementName achievementName)
	{
		// The key is "Achievement" plus the enum's integer, for example "Achievement5" for
		// Shopaholic per the list above. False is passed as the default for an absent key.
		if(PlayerPrefsX.GetBool("Achievement" + (int) achievementName, false))
		{
			return true;
		}
		return false;
	}
	
	// gui
	private static void SetGreenAchievement(AchievementName achievementName)
	{
		// The sprite path uses the enum member name, so Endless loads "Achievements/Ach_Endless".
		// The target object uses the integer, so Endless changes "Achievement1".
		GameObject.Find("Achievement"+(int) achievementName).GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("Achievements/Ach_" + achievementName, typeof(Sprite)) as Sprite;
	}
}
