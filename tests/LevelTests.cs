using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	[Fact]
	public void CampaignLevelIsWonByShootingEveryMonsterOfTwoWaves()
	{
		// Two waves of one monster each. The 10 gold plus the 2 coins gained gives the 12 checked
		// below.
		Game.Start("Level1", "waves=0/1", "seed=3", "gold=10");
		Game.ShootUntilEnd();
		Assert.Equal("You Won !!!", Game.Text("Koniec"));
		Assert.Equal("Killed: 2", Game.Text("Killed"));
		Assert.StartsWith("Time: ", Game.Text("Time"));
		Assert.Equal("2 coins gained", Game.Text("Coins"));
		Assert.Equal("PERFECT!", Game.Text("Perfect"));
		Assert.Equal(12, PlayerData.myActualGold);
		Assert.Equal(2, PlayerPrefs.GetInt("playerGameLevel", 0));
		Assert.True(PlayerPrefsX.GetBool("PerfectToLevel1", false));
		Assert.Contains("ACHIEVEMENT_PERFECTION_ID 100", Social.reported);
		// A click after the end must fire nothing.
		Game.Moves("aim 300 0", "click");
		Assert.Equal(0, PlayerData.Shots);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WavesSpawnInOrderFromTheirSpawnersAndWaitForTheKills()
	{
		// The comma joins monsters 0 and 4 into one wave and the slash starts a second wave with
		// monster 5.
		Game.Start("Level1", "waves=0,4/5", "seed=1");
		Game.RunUntil(() => Game.Monsters().Count == 2, 10);
		List<HealthScript> monsters = Game.Monsters();
		Assert.Equal("Monster0(Clone)", monsters[0].name);
		Assert.Equal("Monster4(Clone)", monsters[1].name);
		Assert.Equal(100, monsters[1].transform.position.y);
		// With the first wave still alive, ten seconds do not bring the next wave.
		Game.Moves("wait 10");
		Assert.Equal(2, Game.Monsters().Count);
		Assert.Equal("Waves: 1", Game.Text("Wave"));

		// Equal shots and hits give the 100% accuracy bonus.
		PlayerData.Shots = PlayerData.hittedEnemys = 2;
		foreach (HealthScript monster in monsters) Game.Kill(monster);
		Game.RunUntil(() => Game.Monsters().Count == 1, 5);
		Assert.Equal("Monster5(Clone)", Game.Monsters()[0].name);
		Assert.Equal(620, Game.Monsters()[0].transform.position.x);
		Assert.Equal("Waves: 0", Game.Text("Wave"));
		Assert.Equal("PERFECT WAVE +20 POINTS!", Game.Text("PerfectWave"));
		Assert.Equal("100% ACCURACY +30 POINTS", Game.Text("100Accuracy"));
		// The two bonuses above make up 50 of the 53.
		Assert.Equal("Score: 53", Game.Text("Score"));
	}

	[Fact]
	public void AnEmptyWaveBetweenTwoIsPassedOver()
	{
		// The empty middle wave must not stall the level.
		Game.Start("Level1", "waves=0//1");
		Game.KillUntilEnd();
		Assert.Equal("You Won !!!", Game.Text("Koniec"));
		Assert.Equal("Killed: 2", Game.Text("Killed"));
	}

	[Fact]
	public void ClickFiresOneArrowTowardTheAimOnlyWhenItMay()
	{
		Game.Start("Level1", "waves=0");
		Game.Moves("aim 300 0", "click");
		ArrowRotator arrow = Assert.Single(Game.All<ArrowRotator>());
		Assert.Equal(1, PlayerData.Shots);
		// Precision 0 compares after rounding to whole degrees.
		Assert.Equal(-30.4f, Game.Angle(arrow.transform), 0);
		Vector3 from = arrow.transform.position;
		Game.Moves("wait 0.5");
		Assert.True(arrow.transform.position.x > from.x + 200 && arrow.transform.position.y < from.y - 100);
		Assert.True(Game.Angle(arrow.transform) < -33);
		Game.Moves("wait 5");
		Assert.Empty(Game.All<ArrowRotator>());

		// None of these three clicks fires. The first two aims are refused and the third is made
		// over a button.
		Game.Moves("aim -100 170", "click", "aim 100 400", "click", "aim 300 0", "over Button", "click");
		Assert.Empty(Game.All<ArrowRotator>());
		Game.Moves("out Button", "click");
		Assert.Single(Game.All<ArrowRotator>());
	}

	[Theory]
	[InlineData("None", 0, 2, 1)]
	[InlineData("Spearman", 5, 1, 4)]
	[InlineData("BlackSpearman", 6, 2, 10)]
	public void ArrowsCarryTheUnitsBonusDamage(string unit, int index, int level, int damage)
	{
		Game.Start("Level1", "waves=0", "unit=" + unit, "unitsLevel" + index + "=" + level);
		Game.Moves("aim 300 0", "click", "wait 0.1");
		Assert.Equal(damage, Game.All<ArrowRotator>()[0].GetComponent<ShotScript>().damage);
	}

	[Fact]
	public void MonstersWalkToTheTowerStopAndHurtItAndArrowsHurtThem()
	{
		Game.Start("Level1", "waves=9", "seed=2");
		Game.RunUntil(() => Game.Monsters().Count == 1, 5);
		HealthScript monster = Game.Monsters()[0];
		Game.Moves("aim " + (monster.transform.position.x - 20) + " 15", "click");
		Game.RunUntil(() => PlayerData.hittedEnemys == 1, 2);
		// One arrow leaves this monster at 4 HP.
		Assert.Equal(4, monster.HP);
		Assert.Empty(Game.All<ArrowRotator>());

		Game.RunUntil(() => monster.isNearTower, 20);
		float x = monster.transform.position.x;
		Assert.InRange(x, 45, 50);
		Assert.True(monster.GetComponent<Animator>().GetBool("isNearTower"));
		Game.Moves("wait 3.1");
		// A monster at the tower stays put while it hurts the tower. The HP and the bar must
		// agree.
		Assert.Equal(x, monster.transform.position.x);
		Assert.Equal(24, TowerScript.TowerHP);
		Assert.Equal(24, GameObject.Find("HealthBar").GetComponent<Slider>().value);
	}

	[Theory]
	[InlineData("None", 30)]
	[InlineData("CrystalTower", 150)]
	[InlineData("SolidWoodenTower", 50)]
	public void TowerHPFollowsTheTowerType(string tower, int hp)
	{
		Game.Start("Level1", "waves=0", "tower=" + tower);
		Game.Moves("wait 0.1");
		Assert.Equal(hp, GameObject.Find("HealthBar").GetComponent<Slider>().maxValue);
		Assert.Equal(hp, TowerScript.TowerHP);
	}

	[Fact]
	public void TowerShowsItsDamageAndAtZeroTheLevelIsLostAndTheScoreKept()
	{
		Game.Start("Level1", "waves=13,13,13", "tower=HeavyWoodenTower", "seed=1");
		SpriteRenderer tower = GameObject.Find("Tower").GetComponent<SpriteRenderer>();
		// Expected result 5, 3, 1: the level's 3 points go in by rank between the stored 5 and 1.
		PlayerData.endlessPoints.AddRange(new int[] { 5, 1 });
		TowerScript.points = 3;
		Game.Moves("wait 1");
		Game.RunUntil(() => TowerScript.TowerHP < 16, 60);
		Game.Moves("wait 0.1");
		Assert.Equal("HeavyWoodenTowerDAMAGED", tower.sprite.name);
		// The sprite follows HP both ways, back to undamaged once HP is raised.
		TowerScript.TowerHP = 40;
		Game.Moves("wait 0.1");
		Assert.Equal("HeavyWoodenTower", tower.sprite.name);

		Game.RunUntil(Game.Ended, 60);
		Assert.Equal("You Lost !!!", Game.Text("Koniec"));
		Assert.Equal("Killed: 0", Game.Text("Killed"));
		Assert.Equal("0 coins gained", Game.Text("Coins"));
		Assert.Equal("Accuracy: 0.0%", Game.Text("Accuracy"));
		// A second press must not undo the pause.
		Game.Moves("press Button", "press Button");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new List<int> { 5, 3, 1 }, PlayerData.endlessPoints);
	}

	[Theory]
	[InlineData(0, 0, "Accuracy 0.0%")]
	[InlineData(2, 5, "Accuracy 100.0%")]
	public void WinAccuracyIsHitsOverShotsCappedAtAHundred(int shots, int hits, string accuracy)
	{
		Game.Start("Level1", "waves=0");
		PlayerData.Shots = shots;
		PlayerData.hittedEnemys = hits;
		Game.KillUntilEnd();
		Assert.Equal(accuracy, Game.Text("Accuracy"));
		Assert.Equal(shots > 0, Social.reported.Contains("ACHIEVEMENT_EAGLES_EYE_ID 100"));
	}

	[Theory]
	[InlineData(28, 28, "Hard", "specialGameLevel1", 28, "ACHIEVEMENT_INFILTRATOR_ID 100")]
	[InlineData(25, 25, "Normal", "playerGameLevel", 26, "ACHIEVEMENT_ITS_NOT_OVER_YET_ID 100")]
	[InlineData(30, 30, "Hard", "specialGameLevel2", 30, "ACHIEVEMENT_YOU_CALL_THAT_HARD_ID 100")]
	[InlineData(5, 10, "Hard", "specialGameLevel2", 0, "ACHIEVEMENT_PERFECTION_ID 100")]
	public void WinRecordsProgressTheHighestDifficultyAndTheLevelsAchievements(int level, int reached, string difficulty, string progress, int value, string achievement)
	{
		Game.Start("Level" + level, "waves=0", "playerGameLevel=" + reached, "difficulty=" + difficulty, "LevelToDifficulty25=Hard");
		// Level 30's achievement needs every level won on Hard.
		if (level == 30) for (int i = 1; i <= 30; i++) PlayerData.LevelToDifficulty[i] = GameDifficulty.Hard;
		Game.KillUntilEnd();
		Assert.Equal(value, PlayerPrefs.GetInt(progress, 0));
		Assert.Equal(GameDifficulty.Hard, PlayerData.LevelToDifficulty[level]);
		Assert.Equal((int)GameDifficulty.Hard, PlayerPrefs.GetInt("LevelToDifficulty" + level, -1));
		Assert.Contains(achievement, Social.reported);
	}

	[Fact]
	public void PauseStopsTimeAndTheMonstersAndResumeRestartsThem()
	{
		Game.Start("Level1", "waves=0", "muted=true");
		Game.RunUntil(() => Game.Monsters().Count == 1, 5);
		Assert.True(GameObject.Find("Checkmark").GetComponent<Image>().enabled);
		Assert.True(AudioListener.pause);
		Transform monster = Game.Monsters()[0].transform;
		Game.Moves("press Button");
		float x = monster.position.x;
		Game.Moves("wait 2");
		Assert.Equal(x, monster.position.x);
		// Pressing Button again does not resume; only Resume does.
		Game.Moves("press Button", "wait 1");
		Assert.Equal(x, monster.position.x);
		Game.Moves("press Resume", "wait 1");
		Assert.True(monster.position.x < x - 30);
		Assert.Null(GameObject.Find("PauseMenu"));
	}
}
