/// <summary>
/// Aspect ratio kinds valued 0 to 4; WideScreen_16x10 is the default.
/// </summary>
public enum ScreenAspectRatio
{
	WideScreen_16x10,
	WideScreen_16x9,
	iPhone_3x2,
	iPad_4x3,
	WP8_5x3
}
