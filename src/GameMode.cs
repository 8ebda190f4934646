/// <summary>
/// Two game modes; Challenge is 0, so default(GameMode) is Challenge.
/// </summary>
public enum GameMode
{
	Challenge,
	Campaign
}
