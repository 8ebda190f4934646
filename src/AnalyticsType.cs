/// <summary>
/// Five analytics categories valued 0 to 4; Overall is 0, so default(AnalyticsType) is Overall.
/// </summary>
public enum AnalyticsType
{
	Overall,
	Readings,
	Poems,
	Minigames,
	UpgradeClicked
}
