/// <summary>
/// Numbered as the list in Achievements.cs: the number is the pref key's and the icon's.
/// </summary>
public enum AchievementName
{
	Endless = 1,
	EaglesEye,
	YouCallThatHard,
	ItsNotOverYet,
	Shopaholic,
	Infiltrator,
	Perfection,
	NoMoreMonsters,
	UltimateTower,
	WithSpearInHand,
	CrystalPower,
	WoodForTheWin
}
