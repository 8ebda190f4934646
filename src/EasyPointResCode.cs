/// <summary>
/// Response codes where Approved is 0 and the next eleven members run from 1 to 11; GeneralError
/// jumps to 98 and SystemError follows as 99.
/// </summary>
public enum EasyPointResCode
{
	Approved,
	DigitalCodeNotFound,
	UsedAlready,
	AmountMismatched,
	AuthenticationFailed,
	InvalidRequest,
	InvalidMessage,
	DBError,
	NoPartnerID,
	PartnerIDInactive,
	HashValueError,
	DigitalCodeNotAllowed,
	GeneralError = 98,
	SystemError
}
