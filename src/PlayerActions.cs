/// <summary>
/// The achievement unlock popup: which one, and whether it is to be shown.
/// </summary>
public static class PlayerActions
{
	public static AchievementName achievementName;
	public static bool showAchievementUnlock;
}
