/// <summary>
/// Four telecom entries valued 0 to 3; the first listed is the default.
/// </summary>
public enum TelecomType
{
	Ooredoo,
	Belverex,
	MPT,
	MyTel
}
