/// <summary>
/// Four icon entries valued 0 to 3; Max equals 4, their count.
/// </summary>
public enum IconType
{
	icon_1month,
	icon_3months,
	icon_6months,
	icon_1year,
	Max
}
