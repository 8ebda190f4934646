/*
 * Maps in-game menu types to the scene objects that hold their Menu components, and sets up the
 * one chosen by curIngameMenuType. Started deactivates the boxes and initialises through the base
 * MenuManager, then invokes CreateMenu after 0.5 seconds. ActivateBox resolves the object through
 * GetActiveObject and calls SetupMenu on it, or logs and stops when there is no match.
 */
using UnityEngine;
using UnityEngine.UI;
using AldaRex;

public class IngameMenuManager : MenuManager
{
    private static IngameMenuManager s_Instance;
    public GameObject objHUDLessons;
    public GameObject objPauseMenu;
    public GameObject objSummaryLessonsMenu;
    public GameObject objSummaryMenu;
    public GameObject objQuadBlack;

    public GameObject[] objHUDMinigames;

    public static IngameMenuManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(IngameMenuManager)) as IngameMenuManager;
                if (s_Instance == null)
                {
                    Debug.Log("Could not locate an IngameMenuManager object. \n " +
                        "You have to have exactly one IngameMenuManager in the scene.");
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
    }

    protected override void ActivateBox()
    {
        activeObject = GetActiveObject(curIngameMenuType);

        if (activeObject == null)
        {
            // This log is suppressed in release builds.
            if (!PR_Config.bReleaseVersion)
                Debug.Log(curIngameMenuType + " menu type doesn't exist");
            return;
        }
		
        Debug.Log(curMenuType + " setting up.");
        activeObject.GetComponent<Menu>().SetupMenu();
    }

    protected override Menu GetActiveObject(IngameMenuType type)
	{
        GameObject go = null;
		switch (type)
		{
            case IngameMenuType.HUD_Lessons:
                go = objHUDLessons;
                break;
            case IngameMenuType.HUD_Minigames:
                // The minigame HUD is chosen from the array by the integer value of
                // GlobalVariables.minigameType, so the array order must follow that enum.
                go = objHUDMinigames[((int)GlobalVariables.minigameType)];
                break;
            case IngameMenuType.PauseMenu:
				go = objPauseMenu;
				break;
			case IngameMenuType.SummaryLessonsMenu:
				go = objSummaryLessonsMenu;
				break;
			case IngameMenuType.SummaryMenu:
				go = objSummaryMenu;
				break;
            case IngameMenuType.QuadBlack:
                go = objQuadBlack;
                break;
        }

        // Gives null when no object is assigned for the type, and ActivateBox treats that as a
        // missing menu.
        return go != null ? go.GetComponent<Menu>() : null;
    }
}
