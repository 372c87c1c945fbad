/// <summary>
/// ExplodingSpear arrows explode on a hit instead of being destroyed.
/// </summary>
public enum SkillType
{
	None,
	ExplodingSpear
}
