/*
 * Checks tower and player skills in Level1 with waves off, placing monsters by hand so that only
 * the skill under test touches them.
 */
using UnityEngine;
using Xunit;

public class SkillTests
{
	/// <summary>A monster of the level's own prefab, standing at x.</summary>
	static HealthScript Monster(int id, float x)
	{
		GameObject prefab = GameObject.Find("EnemyWavesSystem").GetComponent<EnemyWavesSystem>().enemies[id];
		HealthScript monster = ((GameObject)Object.Instantiate(prefab, new Vector3(x, 0, 0), Quaternion.identity)).GetComponent<HealthScript>();
		// Zero speed keeps it at x, so range checks depend only on where it was placed; tests that
		// need movement set speed afterwards.
		monster.speed = new Vector2(0, 0);
		return monster;
	}

	[Theory]
	[InlineData(0, 20, 20)]
	[InlineData(3, 20, 23)]
	[InlineData(5, 28, 30)]
	[InlineData(6, 20, 20)]
	public void RepairCrewHealsByItsLevelEveryNineSecondsUpToTheMax(int level, int hp, int healed)
	{
		// HP is set after 1 s so the next 8.1 s covers one heal at 9 s. Each heal adds the level
		// up to a cap: level 3 takes 20 to 23, level 5 takes 28 to 30 rather than 33, and level 6
		// heals nothing.
		Game.Start("Level1", "waves=0", "skill20=" + level);
		Game.Moves("wait 1");
		TowerScript.TowerHP = hp;
		Game.Moves("wait 8.1");
		Assert.Equal(healed, TowerScript.TowerHP);
	}

	[Fact]
	public void BlackTowerPoisonsTheMonstersInRangeOnly()
	{
		Game.Start("Level1", "waves=0", "tower=BlackTower", "range=200", "delay=3");
		// Both start at 14 HP; only the one at x 150 lies within the 200 range.
		HealthScript inRange = Monster(13, 150), outOfRange = Monster(13, 300);
		Game.Moves("wait 3.1");
		Assert.NotNull(GameObject.Find("PoisonEffect"));
		Game.Moves("wait 2");
		Assert.Null(GameObject.Find("PoisonEffect"));
		Game.Moves("wait 1");
		// Poison shown from 3.1 s until before 5.1 s takes the monster in range from 14 to 11.
		Assert.Equal(11, inRange.HP);
		Assert.Equal(14, outOfRange.HP);
	}

	[Fact]
	public void CrystalTowerShowsOneEffectAndHitsTheMonstersInRange()
	{
		Game.Start("Level1", "waves=0", "tower=CrystalTower", "range=200", "delay=3");
		HealthScript inRange = Monster(13, 150), outOfRange = Monster(13, 300);
		Game.Moves("wait 3.1");
		Assert.Single(new string[] { "FireEffect", "IceEffect", "PoisonEffect" }, name => GameObject.Find(name) != null);
		Assert.Equal(13, inRange.HP);
		Assert.Equal(14, outOfRange.HP);
	}

	[Theory]
	[InlineData(0, false, 0)]
	[InlineData(2, true, 2)]
	[InlineData(7, false, 0)]
	public void SpikesFollowTheSkillLevel(int level, bool shown, int damage)
	{
		Game.Start("Level1", "waves=0", "skill18=" + level);
		Game.Moves("wait 0.1");
		Assert.Equal(shown, GameObject.Find("Spikes") != null);
		Assert.Equal(damage, SpikesSkill.spikesDMG);
		// SpikesHP is ten times the damage, so level 2 gives 2 damage and 20 HP; level 7, above 5,
		// leaves no spikes, 0 damage and spikesAreDestroyed true.
		Assert.Equal(10 * damage, SpikesSkill.SpikesHP);
		Assert.Equal(level > 5, SpikesSkill.spikesAreDestroyed);
	}

	[Fact]
	public void MonstersWalkingThroughTheSpikesAreHurtAndWearThemDown()
	{
		Game.Start("Level1", "waves=0", "skill18=1");
		HealthScript monster = Monster(9, 100);
		monster.speed = new Vector2(40, 0);
		Game.Moves("wait 1.5");
		Assert.Equal(4, monster.HP);
		// At level 1 the spikes start at 10 HP, so one monster walking through costs them 2.
		Assert.Equal(8, SpikesSkill.SpikesHP);
		Monster(9, 100).speed = new Vector2(40, 0);
		// With 1 HP left, the next monster's pass destroys them.
		SpikesSkill.SpikesHP = 1;
		Game.Moves("wait 1.5");
		Assert.Null(GameObject.Find("Spikes"));
		Assert.True(SpikesSkill.spikesAreDestroyed);
	}

	[Fact]
	public void ExplodingSpearHurtsEveryMonsterWithinItsRadius()
	{
		Game.Start("Level1", "waves=0", "active=ExplodingSpear", "spear0=60", "spear1=3");
		HealthScript hit = Monster(13, 300), near = Monster(13, 340), far = Monster(13, 400);
		Game.Moves("aim 300 20", "click");
		Game.RunUntil(() => PlayerData.hittedEnemys == 1, 2);
		Game.Moves("wait 0.1");
		// After the hit the spear hides its sprite and collider while its particles play, and is
		// gone within 1.2 s.
		ArrowRotator spear = Assert.Single(Game.All<ArrowRotator>());
		Assert.False(spear.GetComponent<SpriteRenderer>().enabled);
		Assert.False(spear.GetComponent<Collider2D>().enabled);
		Assert.True(spear.gameObject.GetComponentsInChildren<ParticleSystem>()[0].IsAlive());
		// All three start at 14: the one hit loses 4, the one 40 units away loses 3, and the one
		// 100 away is outside the blast.
		Assert.Equal(new float[] { 10, 11, 14 }, new float[] { hit.HP, near.HP, far.HP });
		Game.Moves("wait 1.2");
		Assert.Empty(Game.All<ArrowRotator>());
	}
}
