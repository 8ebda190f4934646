/// <summary>
/// Config kinds Game (0) and IAP (1); Max equals 2, the count of the kinds before it.
/// </summary>
public enum ConfigType
{
	Game,
	IAP,
	Max
}
