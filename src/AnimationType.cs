/// <summary>
/// Animation kinds valued 0 to 4; None comes last, so default(AnimationType) is Move rather than
/// None.
/// </summary>
public enum AnimationType
{
	Move,
	Scale,
	FadeIn,
	FadeOut,
	None
}
