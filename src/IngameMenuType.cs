/// <summary>
/// In-game menu kinds valued 0 to 8; None is last, so the default is HUDMenu.
/// </summary>
public enum IngameMenuType
{
	HUDMenu,
	HUD_Lessons,
	HUD_Minigames,
	HUD_Minigames002,
	PauseMenu,
	SummaryLessonsMenu,
	SummaryMenu,
	QuadBlack,
	None
}
