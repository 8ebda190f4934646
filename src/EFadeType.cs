/// <summary>
/// Two fade directions; FadeToBlack is 0 and so is the default value.
/// </summary>
public enum EFadeType
{
	FadeToBlack,
	FadeToNormal
}
