/// <summary>
/// Game types valued 0 to 3 with None last, so default(GameType) is Reading.
/// </summary>
public enum GameType
{
	Reading,
	Practice,
	Minigames,
	None
}
