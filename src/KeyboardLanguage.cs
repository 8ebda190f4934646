/// <summary>
/// Three keyboard languages valued 0 to 2; English is the default.
/// </summary>
public enum KeyboardLanguage
{
	English,
	MMZawGyi,
	MMUnicode
}
