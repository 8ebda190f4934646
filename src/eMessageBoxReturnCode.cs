/// <summary>
/// Return codes passed to Box_Message and given back with onMessageBoxOKClicked. The plain numbers
/// the other callers use (1, 2, 4, 5, 7, 9) are kept clear of.
/// </summary>
public enum eMessageBoxReturnCode
{
	eMessageBoxReturnCode_QuitGame = 3
}
