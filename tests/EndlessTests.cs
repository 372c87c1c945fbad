/*
 * Plays Endless mode with fixed seeds, killing every monster the moment it appears. From the
 * recorded spawns it checks which monsters each wave draws, what they cost against the wave's
 * budget, where they stand and when bosses come. It also checks what the summaries, bonuses, loss
 * screen and achievement show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EndlessTests
{
	class Spawn { public int wave, id; public Vector3 at; }

	/// <summary>Kills each monster as it spawns, noting its wave, id and spawner, until done.</summary>
	static List<Spawn> KillUntil(Func<bool> done)
	{
		List<Spawn> spawned = new List<Spawn>();
		Game.RunUntil(() =>
		{
			foreach (HealthScript m in Game.Monsters())
			{
				// The id is what lies between a seven-character prefix and the seven-character
				// (Clone) suffix that Instantiate adds; a 16-character name gives Substring(7, 2),
				// the id's two digits.
				spawned.Add(new Spawn { wave = EndlessMode.waveNumber, id = int.Parse(m.name.Substring(7, m.name.Length - 14)), at = m.transform.position });
				Game.Kill(m);
			}
			return done();
		}, 3000);
		return spawned;
	}

	static EndlessMode Mode() { return GameObject.Find("EndlessMode").GetComponent<EndlessMode>(); }

	[Fact]
	public void WavesAreDrawnFromTheirTierWithinTheirBudgetWithBossesAfterNineNineteenAndTwentyNine()
	{
		Game.Start("Endless", "seed=5");
		List<Spawn> spawned = new List<Spawn>();
		for (int bkg = 1; bkg <= 3; bkg++)
		{
			// When the wave number reaches 10, 20 and 30, the background must be Bkg1, Bkg2 and
			// Bkg3 in turn.
			spawned.AddRange(KillUntil(() => EndlessMode.waveNumber == 10 * bkg));
			Assert.Equal("Bkg" + bkg, GameObject.Find("BackGround").GetComponent<Renderer>().material.name);
		}
		Game.Moves("wait 0.1");
		Assert.Equal("Waves: 30", Game.Text("Wave"));
		EndlessMode mode = Mode();
		for (int wave = 1; wave < 30; wave++)
		{
			// The arrays are indexed by wave minus one, and lowest is the tier's cheapest cost,
			// which bounds the unspent budget.
			int actualWave = wave - 1, cost = 0, lowest = actualWave <= 9 ? 1 : actualWave <= 19 ? 2 : 4;
			List<int> ids = new List<int>();
			foreach (Spawn s in spawned) if (s.wave == wave) ids.Add(s.id);
			// Waves 10 and 20 each hold exactly one id 14 boss, which is removed before the tier
			// checks because those checks forbid it.
			if (actualWave == 9 || actualWave == 19) Assert.True(ids.Remove(14));
			foreach (int id in ids)
			{
				Assert.InRange(id, actualWave <= 9 ? 0 : actualWave <= 19 ? 3 : 8, actualWave <= 9 ? 4 : actualWave <= 19 ? 9 : 18);
				Assert.NotEqual(14, id);
				Assert.NotEqual(15, id);
				cost += mode.monsterSpawnCost[id];
			}
			// The unspent budget must be below the tier's cheapest cost: a budget of 10 with
			// lowest 2 allows a cost of 9 or 10, and a budget of 0 allows only 0.
			Assert.InRange(mode.spawnsPointsInWave[actualWave] - cost, 0, mode.spawnsPointsInWave[actualWave] == 0 ? 0 : lowest - 1);
		}
		foreach (Spawn s in spawned)
		{
			int[] flying = { 4, 6, 11 };
			// Flying ids 4, 6 and 11 appear at y 100 and the rest at y 0, while x depends on the
			// id and is 600 by default.
			Assert.Equal(Array.IndexOf(flying, s.id) >= 0 ? 100 : 0, s.at.y);
			Assert.Equal(s.id == 5 ? 620 : s.id == 7 || s.id == 12 ? 640 : s.id == 8 || s.id == 13 || s.id == 16 ? 660 : s.id == 14 ? 700 : 600, s.at.x);
		}

		spawned = KillUntil(() => EndlessMode.waveNumber == 31);
		// Wave 31 brings the id 15 boss at x 700.
		Assert.Contains(spawned, s => s.id == 15 && s.at.x == 700);
	}

	[Fact]
	public void PastWave150EveryEnemyComesAtItsCostAndEveryFifthWaveBringsABoss()
	{
		Game.Start("Endless", "seed=8");
		List<Spawn> spawned = new List<Spawn>();
		for (int summary = 0; summary < 6 && EndlessMode.waveNumber < 170; summary++)
		{
			spawned.AddRange(KillUntil(() => EndlessMode.endlessSummary || EndlessMode.waveNumber == 170));
			Game.Moves("press Continue");
		}
		Assert.Equal(170, EndlessMode.waveNumber);
		EndlessMode mode = Mode();
		for (int wave = 152; wave < 170; wave++)
		{
			int cost = 0;
			foreach (Spawn s in spawned) if (s.wave == wave && s.id != 15) cost += mode.monsterSpawnCost[s.id];
			// Past wave 150 the budget repeats every 30 waves and is spent exactly, leaving the
			// boss out of the cost: wave 152 uses index 151 % 30 = 1.
			Assert.Equal(mode.spawnsPointsInWave[(wave - 1) % 30], cost);
			Assert.Equal(wave % 5 == 0, spawned.Exists(s => s.wave == wave && s.id == 15));
		}
		Assert.Contains(spawned, s => s.wave > 151 && s.id > 4 && s.id != 15);
	}

	[Fact]
	public void WaveEndedAtFullHPAndFullAccuracyGivesItsBonuses()
	{
		Game.Start("Endless", "seed=2");
		// One shot and one hit make accuracy 100%, and the score of 36 leaves 1 point beyond the
		// 15 and 20 bonuses.
		PlayerData.Shots = PlayerData.hittedEnemys = 1;
		KillUntil(() => EndlessMode.waveNumber == 2);
		Assert.Equal("PERFECT WAVE: +15 POINTS!", Game.Text("PerfectWave"));
		Assert.Equal("100% ACCURACY: +20 POINTS", Game.Text("100Accuracy"));
		Assert.Equal("Score: 36", Game.Text("Score"));
	}

	[Theory]
	[InlineData("press Continue")]
	[InlineData("press Next30")]
	public void ThirtyWaveSummaryFreezesTheGameAndBothButtonsGoOn(string button)
	{
		Game.Start("Endless", "seed=3");
		KillUntil(() => EndlessMode.endlessSummary);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Endless Summary:", Game.Text("Koniec"));
		Assert.Equal("Score: " + (TowerScript.points - 15), Game.Text("ScoreEnd"));
		Assert.Equal("Waves Completed: 30", Game.Text("WavesEnd"));
		// Expects NaN, the float result of dividing zero by zero.
		Assert.Equal("Accuracy: NaN%", Game.Text("Accuracy"));
		Assert.Equal("Actual tower HP: 30 / 30", Game.Text("TowerHPEnd"));

		Game.Moves(button);
		Assert.False(Game.Ended());
		Assert.Equal(1, Time.timeScale);
		List<Spawn> spawned = KillUntil(() => EndlessMode.waveNumber == 32);
		// After the summary, the next waves draw from the cheapest tier again, ids 0 to 4.
		Assert.All(spawned, s => Assert.InRange(s.id, 0, 4));
		Game.Moves("wait 0.1");
		Assert.Equal("Waves: 32", Game.Text("Wave"));
	}

	[Fact]
	public void LossShowsTheEndlessSummaryKeepsTheScoreAndNext30Restarts()
	{
		Game.Start("Endless", "seed=4");
		KillUntil(() => EndlessMode.waveNumber == 3);
		TowerScript.TowerHP = 0;
		Game.Moves("wait 0.1");
		Assert.Equal("Endless summary:", Game.Text("Koniec"));
		Assert.Equal("Score: " + TowerScript.points, Game.Text("ScoreEnd"));
		Assert.Equal("Waves Completed: 3", Game.Text("WavesEnd"));
		Assert.Equal("Actual tower HP: 0 / 30", Game.Text("TowerHPEnd"));
		Assert.Contains("LEADERBOARD_ENDLESS_MODE_ID " + TowerScript.points, Social.reported);
		Assert.Equal(new List<int> { TowerScript.points }, PlayerData.endlessPoints);

		Game.Moves("press Next30", "wait 1");
		Assert.Equal("Endless", Application.loadedLevelName);
		// About one second since load shows that Next30 reloaded the level.
		Assert.Equal(1, Time.timeSinceLevelLoad, 1);
		Assert.Equal("Waves: 1", Game.Text("Wave"));
	}

	[Fact]
	public void FiftyWavesGiveTheEndlessAchievement()
	{
		Game.Start("Endless", "seed=6");
		KillUntil(() => EndlessMode.endlessSummary);
		Game.Moves("press Continue");
		KillUntil(() => EndlessMode.waveNumber == 50);
		// Reaching wave 50 is not enough; the achievement is set only once wave 51 begins.
		Assert.False(PlayerPrefsX.GetBool("Achievement1", false));
		KillUntil(() => EndlessMode.waveNumber == 51);
		Assert.True(PlayerPrefsX.GetBool("Achievement1", false));
		Assert.Equal(AchievementName.Endless, PlayerActions.achievementName);
		Assert.Contains("ENDLESS_ACHIEVEMENT_ID 100", Social.reported);
	}
}
