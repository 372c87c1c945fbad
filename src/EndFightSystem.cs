/// <summary>
/// Shared state of the end fight.
/// </summary>
public static class EndFightSystem
{
	public static bool textEnd;
	public static bool conradIsDeath;
	public static bool movementStop;
	public static bool publicSkillIsActive;
}
