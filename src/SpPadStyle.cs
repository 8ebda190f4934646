/// <summary>
/// Three padding styles valued 0 to 2; Transparent is 0 and so is the default.
/// </summary>
public enum SpPadStyle
{
	Transparent,
	Clamp,
	Repeat
}
