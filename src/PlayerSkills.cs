public class PlayerSkills
{
	/// <summary>
	/// A skill is had from level 1 on.
	/// </summary>
	public bool DoIHaveThisSkill(int id)
	{
		return PlayerData.skillsLevel[id] > 0;
	}
}
