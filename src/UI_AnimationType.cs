/// <summary>
/// UI animation kinds valued 0 to 3; ScaleAndFade is a value of its own, not Scale and Alpha
/// combined.
/// </summary>
public enum UI_AnimationType
{
	Movement,
	Scale,
	Alpha,
	ScaleAndFade
}
