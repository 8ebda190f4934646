/*
 * Maps main-menu types to the scene objects that hold their Menu components, and shows the main
 * menu at startup. Started deactivates all boxes and initialises through the base MenuManager.
 * After 0.5 seconds CreateMenu shows the main menu, unless another menu became active in the
 * meantime. Menus such as credits and the selection screens call CreateBox on this instance to
 * switch screens. ActivateBox resolves curMenuType through GetActiveObject and runs SetupMenu on
 * the result.
 */
using UnityEngine;
using UnityEngine.UI;

using AldaRex;

public class MainMenuManager : MenuManager
{
	private static MainMenuManager s_Instance;
	public GameObject objMainMenu;
	public GameObject objSettingsMenu;
	public GameObject objCreditsMenu;
	public GameObject objPauseMenu;
	public GameObject objSummaryMenu;
    public GameObject objReadingsSelectionMenu;
    public GameObject objPoemsSelectionMenu;
    public GameObject objMinigamesSelectionMenu;
    public GameObject objLoginMenu;
    public GameObject objLoginWithOthersMenu;
    
    /// <summary>
    /// Finds the scene's MainMenuManager on first access and caches it; if there is none, it logs a
    /// message and returns null.
    /// </summary>
    public static MainMenuManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(MainMenuManager)) as MainMenuManager;
				if (s_Instance == null)
				{
					Debug.Log("Could not locate an MainMenuManager object. \n " +
						"You have to have exactly one MainMenuManager in the scene.");
				}
			}
			return s_Instance;
		}
	}

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

	protected override void Started()
	{		
        DeactivateBoxes();
		Initialise();
		Invoke("CreateMenu", 0.5f);
	}

	void CreateMenu()
    {
        // Creates the main menu only if nothing was activated during the 0.5-second delay.
        if (activeObject == null)
            CreateBox(MenuType.MainMenu);
    }

    protected override void ActivateBox()
    {
        activeObject = GetActiveObject(curMenuType);

        if (activeObject == null)
        {
            if (!PR_Config.bReleaseVersion)
                Debug.Log(curMenuType + " menu type doesn't exist");
            return;
        }
        activeObject.GetComponent<Menu>().SetupMenu();
    }

    protected override Menu GetActiveObject(MenuType type)
	{
        GameObject go = null;
		switch (type)
		{
            case MenuType.LoginMenu:
                go = objLoginMenu;
                break;
            case MenuType.LoginWithOthersMenu:
                go = objLoginWithOthersMenu;
                break;
            case MenuType.MainMenu:
				go = objMainMenu;
				break;                
			case MenuType.SettingsMenu:
				go = objSettingsMenu;
				break;
			case MenuType.CreditsMenu:
				go = objCreditsMenu;
				break;
			case MenuType.PauseMenu:
				go = objPauseMenu;
				break;
			case MenuType.SummaryMenu:
				go = objSummaryMenu;
				break;
            case MenuType.ReadingsSelectionMenu:
                go = objReadingsSelectionMenu;
                break;
            case MenuType.PoemsSelectionMenu:
                go = objPoemsSelectionMenu;
                break;
            case MenuType.MinigamesSelectionMenu:
                go = objMinigamesSelectionMenu;
                break;
        }

        // A type with no case, or with no object assigned, gives null, which ActivateBox logs
        // outside release builds.
        return go != null ? go.GetComponent<Menu>() : null;
    }
}
