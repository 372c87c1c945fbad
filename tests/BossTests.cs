/*
 * Drives boss levels 22 and 24 frame by frame and checks the boss's moves, its freeze beam, its
 * blocking, the small bugs it brings and when a boss level is won. Most tests start a level with
 * waves=14 and a tower, then use Game.RunUntil with a per-frame check to wait for a state before
 * asserting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests
{
	/// <summary>
	/// The first monster flagged as the boss, or null while none is on the field.
	/// </summary>
	static HealthScript Boss() { return Game.Monsters().Find(m => m.imBoss); }

	[Theory]
	[InlineData(22)]
	[InlineData(24)]
	public void BossRetreatsSmashesOnTwentyFourFreezesBlocksTauntsAndComesBack(int level)
	{
		Game.Start("Level" + level, "waves=14", "tower=CrystalTower", "delay=1000");
		Game.RunUntil(() => Boss() != null && Boss().isNearTower, 40);
		HealthScript boss = Boss();
		Animator animator = boss.GetComponent<Animator>();
		Transform quad = GameObject.Find("Quad").transform;
		Dictionary<string, int> first = new Dictionary<string, int>();
		float start = boss.transform.position.x, farthest = start, quadLow = 0, quadHigh = 0, walkSpeed = 0, walkDirection = 0;
		int frame = 0;
		// Each frame notes the first frame on which each animator flag is set, the boss's farthest
		// x and the Quad's lowest and highest y. It stops once the boss has taunted and is back at
		// the tower.
		Game.RunUntil(() =>
		{
			frame++;
			foreach (string flag in new string[] { "isGoingBack", "isSmashing", "isShooting", "isBlocking", "isTaunting" })
				if (animator.GetBool(flag) && !first.ContainsKey(flag)) first[flag] = frame;
			if (animator.GetBool("isGoingBack")) Assert.Equal(90, boss.speed.x);
			farthest = System.Math.Max(farthest, boss.transform.position.x);
			quadLow = System.Math.Min(quadLow, quad.position.y);
			quadHigh = System.Math.Max(quadHigh, quad.position.y);
			// Speed and direction are kept only while the boss is away from the tower, so they end
			// as the values of its walk back in.
			if (!boss.isNearTower)
			{
				walkSpeed = boss.speed.x;
				walkDirection = boss.direction.x;
			}
			return first.ContainsKey("isTaunting") && boss.isNearTower;
		}, 40);
		Assert.InRange(farthest - start, 380, 395);
		Assert.True(first["isGoingBack"] < first["isShooting"] && first["isShooting"] < first["isBlocking"] && first["isBlocking"] < first["isTaunting"]);
		// On level 24, smashing must come between going back and shooting, and on level 22 it must
		// not happen at all. Likewise, the Quad moves only on level 24 and ends at 0.
		Assert.Equal(level == 24, first.ContainsKey("isSmashing") && first["isGoingBack"] < first["isSmashing"] && first["isSmashing"] < first["isShooting"]);
		Assert.Equal(level == 24, quadLow < 0 || quadHigh > 0);
		Assert.Equal(0, quad.position.y);
		Assert.Equal(2, Game.All<SmallBugScript>().Count);
		Assert.Equal(3, PlayerData.EnemysNumber);
		Assert.Equal(-1, walkDirection);
		Assert.Equal(30, walkSpeed);
	}

	[Fact]
	public void FreezeBeamAimsAtTheUnitAndStopsTheShotsWhileItShows()
	{
		Game.Start("Level22", "waves=14", "delay=1000", "tower=CrystalTower");
		Game.RunUntil(() => MonsterSpecialSkill.bossFreezeBeam, 60);
		Game.Moves("wait 0.1");
		Renderer beam = GameObject.Find("Beam").GetComponent<Renderer>();
		Assert.True(beam.enabled);
		// The shooter stands near (417, 40) and the Unit at (0, 170): up and to the left.
		Assert.Equal(-17.3, Game.Angle(GameObject.Find("BeamShooter").transform), 1);
		Game.Moves("aim 300 0", "click");
		// The click made while the beam shows fires nothing.
		Assert.Equal(0, PlayerData.Shots);
		Game.Moves("wait 1");
		Assert.False(beam.enabled);
		Assert.False(MonsterSpecialSkill.bossFreezeBeam);
		Game.Moves("click");
		Assert.Equal(1, PlayerData.Shots);
	}

	[Fact]
	public void BlockingBossTakesHalfTheArrowsDamage()
	{
		Game.Start("Level22", "waves=14", "delay=1000", "tower=CrystalTower");
		Game.RunUntil(() => Boss() != null && Boss().GetComponent<Animator>().GetBool("isBlocking"), 60);
		Game.Moves("wait 0.1");
		Vector3 at = Boss().transform.position;
		Game.Moves("aim " + (at.x - 10) + " " + (at.y + 40), "click");
		Game.RunUntil(() => PlayerData.hittedEnemys == 1, 2);
		Assert.Equal(59.5f, Boss().HP);
	}

	[Fact]
	public void SmallBugLosesOneHPATouchAndCountsItsKillOnceEvenBelowZero()
	{
		Game.Start("Level22", "waves=0");
		GameObject prefab = GameObject.Find("Shot").GetComponent<WeaponScript>().shotPrefab.gameObject;
		// The boss is placed away from the action only to reach its enemies list. The bug and the
		// two shots share (300, 300), so both shots touch the bug in the same wait.
		BossScript boss = (BossScript)Object.Instantiate(GameObject.Find("EnemyWavesSystem").GetComponent<EnemyWavesSystem>().enemies[14].GetComponent<BossScript>(), new Vector3(900, 500, 0), Quaternion.identity);
		GameObject bug = (GameObject)Object.Instantiate(boss.enemies[0], new Vector3(300, 300, 0), Quaternion.identity);
		Object.Instantiate(prefab, new Vector3(300, 300, 0), Quaternion.identity);
		Object.Instantiate(prefab, new Vector3(300, 300, 0), Quaternion.identity);
		PlayerData.EnemysNumber = 5;
		Game.Moves("wait 0.1");
		// Two touches take the bug to -1, yet the enemy count drops by only one, and a third shot
		// below zero leaves it at 4.
		Assert.Equal(-1, bug.GetComponent<SmallBugScript>().HP);
		Assert.Equal(4, PlayerData.EnemysNumber);
		Assert.Equal(1, PlayerData.EnemysKilled);
		Assert.True(bug.GetComponent<Animator>().GetBool("isDead"));
		Object.Instantiate(prefab, new Vector3(300, 300, 0), Quaternion.identity);
		Game.Moves("wait 0.1");
		Assert.Equal(4, PlayerData.EnemysNumber);
	}

	[Fact]
	public void BossLevelIsWonOnlyOnceTheBossIsDeadAndTwentyFourGivesItsAchievements()
	{
		Game.Start("Level22", "waves=0");
		Game.RunUntil(() => Game.Monsters().Count == 1, 5);
		Game.Kill(Game.Monsters()[0]);
		Game.Moves("wait 2");
		// The enemy count reaching zero does not end a boss level while the boss lives.
		Assert.Equal(0, PlayerData.EnemysNumber);
		Assert.False(Game.Ended());

		Game.Start("Level24", "waves=14", "tower=LightWoodenTower");
		Game.RunUntil(() => Boss() != null, 5);
		Game.Moves("wait 0.1");
		Game.Kill(Boss());
		Game.Moves("wait 0.1");
		Assert.Equal("You Won !!!", Game.Text("Koniec"));
		Assert.Contains("ACHIEVEMENT_NO_MORE_MONSTERS_ID 100", Social.reported);
		Assert.Contains("ACHIEVEMENT_WOOD_FOR_THE_WIN_ID 100", Social.reported);

		Engine.Load("Level22");
		Game.RunUntil(() => Boss() != null, 5);
		Game.Moves("wait 0.1");
		// The dead-boss flag from the won level must not carry over into the reload.
		Assert.False(HealthScript.bossIsDead);
	}
}
