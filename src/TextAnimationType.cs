/// <summary>
/// Two text animations; FadeInAndScale is 0 and so is the default.
/// </summary>
public enum TextAnimationType
{
	FadeInAndScale,
	FadeOutAndScale
}
