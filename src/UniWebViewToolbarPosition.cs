/// <summary>
/// Toolbar position: Top is 0 and the default, Bottom is 1.
/// </summary>
public enum UniWebViewToolbarPosition
{
	Top,
	Bottom
}
