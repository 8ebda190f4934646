/// <summary>
/// Language choices valued 0 to 4; None sits at 3, so default(ELanguage) is English, not None.
/// </summary>
public enum ELanguage
{
	English,
	Myanmar,
	Myanmar_Zawgyi,
	None,
	Unicode
}
