/// <summary>
/// Three states: None 0, JustCreated 1 and MarkedForDestruction 2; a plain enum, not bit flags.
/// </summary>
public enum SpFlag
{
	None,
	JustCreated,
	MarkedForDestruction
}
