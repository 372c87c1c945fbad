/// <summary>
/// In rising order, so that a win keeps the highest difficulty beaten; Normal is also the mark of
/// a level not beaten yet.
/// </summary>
public enum GameDifficulty
{
	Normal,
	Hard,
	Endless
}
