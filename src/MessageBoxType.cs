/// <summary>
/// Message box button layouts valued 0 to 4; OK is 0 and so is the default.
/// </summary>
public enum MessageBoxType
{
	OK,
	ACCEPT,
	OK_CANCEL,
	ACCEPT_CANCEL,
	NO_BUTTONS
}
