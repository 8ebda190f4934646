/// <summary>
/// Message names passed as the popupMessage argument of UI_Button.AddEventListener.
/// </summary>
public static class UIButtonEventTrigger
{
	public const string onSelectionChanged = "onSelectionChanged";
}
