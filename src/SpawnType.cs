/// <summary>
/// Spawn kinds valued 0 to 7; None is last, so the default is Ground.
/// </summary>
public enum SpawnType
{
	Ground,
	Cloud,
	Layer01,
	Layer02,
	Star01,
	Star02,
	Star03,
	None
}
