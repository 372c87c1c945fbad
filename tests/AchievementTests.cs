/*
 * Checks achievements from end to end: a Level1 win saves Achievement7 and raises the unlock popup
 * once, the Achievements screen shows the saved icons, reports them to Social and turns all twelve
 * red on reset, and a win in one run of the program shows in a later run. The last test starts the
 * built program twice as separate processes, so only what PlayerPrefs writes to its file links the
 * two runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests
{
	static string Icon(int number) { return GameObject.Find("Achievement" + number).GetComponent<Image>().sprite.name; }

	[Fact]
	public void UnlockIsSavedAndRaisesThePopupOnlyTheFirstTime()
	{
		Game.Start("Level1", "waves=0");
		Game.KillUntilEnd();
		Assert.True(PlayerPrefsX.GetBool("Achievement7", false));
		Assert.True(Achievements.perfection);
		Assert.Equal(AchievementName.Perfection, PlayerActions.achievementName);
		Assert.True(PlayerActions.showAchievementUnlock);
		PlayerActions.showAchievementUnlock = false;
		// Reloading in the same run keeps the saved flag, so the second win must not raise the
		// popup again.
		Engine.Load("Level1");
		Game.KillUntilEnd();
		Assert.False(PlayerActions.showAchievementUnlock);
	}

	[Fact]
	public void ScreenShowsTheSavedAchievementsAndReportsThemAndResetTurnsThemRed()
	{
		Game.Start("Achievements");
		SaveAndLoad.SaveAchievements(AchievementName.EaglesEye);
		SaveAndLoad.SaveAchievements(AchievementName.WoodForTheWin);
		Game.Moves("press Show");
		Assert.Equal("Ach_EaglesEye", Icon(2));
		Assert.Equal("Ach_WoodForTheWin", Icon(12));
		Assert.Equal("redMark", Icon(1));
		Assert.Equal(new string[] { "ACHIEVEMENT_ID_EAGLES_EYE 100", "ACHIEVEMENT_ID_WOOD_FOR_THE_WIN 100" }, Social.reported);

		Game.Moves("press Reset");
		for (int i = 1; i <= 12; i++) Assert.Equal("redMark", Icon(i));
		Assert.False(Achievements.eaglesEye || Achievements.woodForTheWin);
	}

	static string Run(string arguments, string moves)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll") + " " + arguments) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		using (Process run = Process.Start(start))
		{
			// Closing standard input after the moves ends the program's input, and the output is
			// read to its end before waiting for exit.
			run.StandardInput.Write(moves);
			run.StandardInput.Close();
			string output = run.StandardOutput.ReadToEnd();
			run.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void WhatARunsWinEarnedShowsInALaterRunsScreen()
	{
		Game.Start("Achievements");
		Assert.Contains("Koniec: You Won !!!", Run("Level1 waves=0 seed=4 unit=BlackSpearman", "wait 4\naim 520 15\nclick\nwait 1.5\n"));
		string screen = Run("Achievements", "press Show\n");
		Assert.Contains("Achievement7: image Ach_Perfection", screen);
		Assert.Contains("Achievement2: image Ach_EaglesEye", screen);
		Assert.Contains("Achievement1: image redMark", screen);
	}
}
