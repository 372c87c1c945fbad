/// <summary>
/// None is the plain unit, with no bonus damage.
/// </summary>
public enum UnitType
{
	None,
	ArmourdeArcher,
	FrostArcher,
	Spearman,
	GoldenArcher,
	BlackSpearman
}
