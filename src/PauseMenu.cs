/*
 * Pause menu that connects its resume, restart and exit buttons to handlers by listener name once
 * the base menu has started.
 */
using UnityEngine;

public class PauseMenu : Menu
{
	public UI_Button btnResume;
	public UI_Button btnRestart;
	public UI_Button btnExit;

	protected override void Started()
	{
		base.Started();
		

		btnResume.AddEventListener(gameObject, "onResume", "onSelectionChanged");
		btnRestart.AddEventListener(gameObject, "onRestart", "onSelectionChanged");
		btnExit.AddEventListener(gameObject, "onExit", "onSelectionChanged");
	}

	void onResume()
	{

	}
	void onRestart()
	{

	}
	void onExit()
	{

	}
}
