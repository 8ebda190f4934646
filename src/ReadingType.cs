/// <summary>
/// Reading_001 to Reading_014 hold the values 0 to 13, one less than the number in each name; Max
/// is 14.
/// </summary>
public enum ReadingType
{
	Reading_001,
	Reading_002,
	Reading_003,
	Reading_004,
	Reading_005,
	Reading_006,
	Reading_007,
	Reading_008,
	Reading_009,
	Reading_010,
	Reading_011,
	Reading_012,
	Reading_013,
	Reading_014,
	Max
}
