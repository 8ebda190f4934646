/*
 * Builds the minigame selection list by cloning one tile prefab per minigame under spawnPoint, and
 * goes back to the main menu on back.
 */
using UnityEngine;

public class MinigamesSelectionMenu : Menu
{	
    public Transform spawnPoint;
    public GameObject objReading;
    public RectTransform scrollbarContent;
    public FontSelector txtTitle;

    protected override void Started()
	{
		base.Started();

		txtTitle.SetText("ID_Minigames", true);
        // Each clone is set up as a Minigames tile with index i, then parented under spawnPoint
        // with a local scale of one.
        for (int i = 0; i < PlayerProfile.maxLevelMinigames; i++)
		{
			GameObject obj = Instantiate(objReading, spawnPoint.position, Quaternion.identity);
			obj.GetComponent<ContentButton>().Initialise(GameType.Minigames, i);
			obj.transform.SetParent(spawnPoint);
			obj.transform.localScale = new Vector3(1, 1, 1);
        }
	}

    protected override void onBack()
	{
		// The scroll content is reset to local y 0 only when its world y is above 80.
		if (scrollbarContent.transform.position.y > 80.0f)
		scrollbarContent.transform.localPosition = new Vector3(scrollbarContent.transform.localPosition.x, 0.0f,0.0f);
		DestroyMenu();
		MainMenuManager.instance.CreateBox(MenuType.MainMenu);
	}
	void onRestart()
	{

	}
	void onNext()
	{

	}
	void onExit()
	{

	}
}
