/*
 * Credits screen that wires its three social buttons to handlers by listener name and goes back to
 * the settings menu.
 */
using UnityEngine;

public class CreditsMenu : Menu
{
	public UI_Button btnFacebook;
	public UI_Button btnTwitter;
	public UI_Button btnYoutube;

	protected override void Started()
	{
		base.Started();

		btnFacebook.AddEventListener(gameObject, "onFacebook", "onSelectionChanged");
		btnTwitter.AddEventListener(gameObject, "onTwitter", "onSelectionChanged");
		btnYoutube.AddEventListener(gameObject, "onYoutube", "onSelectionChanged");
	}

	protected override void onBack()
	{
		// The current menu is destroyed before the manager creates the settings box.
		DestroyMenu();
		MainMenuManager.instance.CreateBox(MenuType.SettingsMenu);
	}

	void onFacebook()
	{

	}
	void onTwitter()
	{

	}
	void onYoutube()
	{

	}
}
