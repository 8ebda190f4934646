/// <summary>
/// Transition edges valued 0 to 4; None is 0, so the default value means no edge.
/// </summary>
public enum UniWebViewTransitionEdge
{
	None,
	Top,
	Left,
	Bottom,
	Right
}
