/// <summary>
/// Eight minigame icon entries valued 0 to 7; Max equals 8, their count.
/// </summary>
public enum Icon_MinigameType
{
	Icon_Minigame_001,
	Icon_Minigame_002,
	Icon_Minigame_003,
	Icon_Minigame_004,
	Icon_Minigame_005,
	Icon_Minigame_006,
	Icon_Minigame_007,
	Icon_Minigame_008,
	Max
}
