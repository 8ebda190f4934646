/// <summary>
/// Keyboard key kinds valued 0 to 5; Keys is 0 and so is the default value.
/// </summary>
public enum KeyboardKeyType
{
	Keys,
	Shift,
	Delete,
	Language,
	Spacebar,
	Enter
}
