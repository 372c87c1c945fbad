/// <summary>
/// The active skill the arrows carry; explodingSpearStats holds the radius and the damage
/// multiplier.
/// </summary>
public static class PlayerActiveSkills
{
	public static SkillType actualActiveSkill;
	public static float[] explodingSpearStats = { 60f, 2f };
}
