/// <summary>
/// Eight HUD entries valued 0 to 7; Max equals 8, their count.
/// </summary>
public enum HUDType
{
	HUDs_Minigames_001,
	HUDs_Minigames_002,
	HUDs_Minigames_003,
	HUDs_Minigames_004,
	HUDs_Minigames_005,
	HUDs_Minigames_006,
	HUDs_Minigames_007,
	HUDs_Minigames_008,
	Max
}
