/// <summary>
/// Number00 to Number09 hold the values 0 to 9, the same as the digits in their names, and Max is
/// 10.
/// </summary>
public enum NumberType
{
	Number00,
	Number01,
	Number02,
	Number03,
	Number04,
	Number05,
	Number06,
	Number07,
	Number08,
	Number09,
	Max
}
