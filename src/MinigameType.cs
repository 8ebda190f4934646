/// <summary>
/// Eight minigames valued 0 to 7; Max equals 8, their count.
/// </summary>
public enum MinigameType
{
	Minigame_001,
	Minigame_002,
	Minigame_003,
	Minigame_004,
	Minigame_005,
	Minigame_006,
	Minigame_007,
	Minigame_008,
	Max
}
