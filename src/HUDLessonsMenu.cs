/*
 * In-game HUD for reading and poem lessons that shows the title, toggles music and moves between
 * lessons by changing the index in GlobalVariables and reloading the scene. Started picks the mode
 * from GlobalVariables.gameType and treats every type other than Reading as Practice. It then
 * enables the previous and next buttons from the current index, the level the profile has reached
 * and the mode's maximum. Each navigation handler changes the index, starts the fade, and after
 * 0.6 seconds reloads the scene, which then reads the new index.
 */
using UnityEngine;

public class HUDLessonsMenu : Menu
{    
    private static HUDLessonsMenu s_Instance;
    public FontSelector txtTitle;
    public UI_Button btnHome;
	public UI_Button btnRestart;
	public UI_Button btnNext;
	public UI_Button btnPrevious;
    public UI_ToggleButton btnMusic;

    private string[] titlePoems = { "ID_TitlePoem01", "ID_TitlePoem02", "ID_TitlePoem03",
                                    "ID_TitlePoem04", "ID_TitlePoem05", "ID_TitlePoem06",
                                    "ID_TitlePoem07", "ID_TitlePoem08", "ID_TitlePoem09",
                                    "ID_TitlePoem10", "ID_TitlePoem11", "ID_TitlePoem12",
                                    "ID_TitlePoem13", "ID_TitlePoem14", "ID_TitlePoem15",
                                    "ID_TitlePoem16", "ID_TitlePoem17", "ID_TitlePoem18",
                                    "ID_TitlePoem19", "ID_TitlePoem20", "ID_TitlePoem21",
                                    "ID_TitlePoem22"
                                };

    private int curIndex;
	private int maxIndex;
	private int profileIndex;//Just read profile

    /// <summary>
    /// Finds the HUDLessonsMenu in the scene on first access and caches it; if there is none, it
    /// logs a message and returns null.
    /// </summary>
    public static HUDLessonsMenu instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(HUDLessonsMenu)) as HUDLessonsMenu;
                if (s_Instance == null)
                {
                    Debug.Log("Could not locate an HUDLessonsMenu object. \n " +
                        "You have to have exactly one HUDLessonsMenu in the scene.");
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        // Drops the cached reference on quit, so the next access searches the scene again.
        s_Instance = null;
    }

    protected override void Started()
    {
      
        base.Started();

		btnHome.AddEventListener(gameObject, "onHome", "onSelectionChanged");
		btnRestart.AddEventListener(gameObject, "onRestart", "onSelectionChanged");
		btnNext.AddEventListener(gameObject, "onNext", "onSelectionChanged");
		btnPrevious.AddEventListener(gameObject, "onPrevious", "onSelectionChanged");
		btnMusic.AddEventListener(gameObject, "onMusic", "onMusic");

        string title = "";
        if (GlobalVariables.gameType == GameType.Reading)
        {
			// The reading title is the localised ID_Reading text followed by a 1-based number, so
			// index 0 is shown as 1.
			title = string.Format("{0}-{1}", Localisation.instance.GetText("ID_Reading"), (GlobalVariables.curReadingIndex + 1));
			curIndex = GlobalVariables.curReadingIndex;
			profileIndex = PlayerProfile.GetCurLevel(GameType.Reading);
			maxIndex = PlayerProfile.maxLevelReadings;
		}
		else
		{                    
            
			curIndex = GlobalVariables.curPracticeIndex;
			// curIndex indexes the 22 poem titles, so it must be in the range 0-21.
			title = Localisation.instance.GetText(titlePoems[curIndex]);
			profileIndex = PlayerProfile.GetCurLevel(GameType.Practice);
			maxIndex = PlayerProfile.maxLevelPoems;
        }
        txtTitle.SetText(title);
        
        
        if (curIndex <= 0)
			btnPrevious.SetInteractable(false);
        else
            btnPrevious.SetInteractable(true);

        // Next is disabled on the last lesson, or when the player has not reached past this
        // lesson. Example: with maxIndex 10 and profileIndex 4, curIndex 3 enables next, curIndex
        // 4 disables it, and curIndex 9 disables it whatever the profile says.
        if (curIndex + 1 >= maxIndex || curIndex >= profileIndex)
			btnNext.SetInteractable(false);
        else
            btnNext.SetInteractable(true);
		
		// The toggle shows as on when music is not muted.
		btnMusic.ToggleOnOff(!PlayerProfile.MuteMusic);
	}

    void onHome()
    {
        FadeManager.instance.FadeIn();
        Invoke("LoadMenu", 0.6f);
    }

    void onRestart()
    {
        FadeManager.instance.FadeIn();

		Invoke("RestartGame", 0.6f);
    }
    void onMusic()
    {
        PlayerProfile.MuteMusic = !PlayerProfile.MuteMusic;
        // Flips the stored mute flag and broadcasts ChangeMusic so that listeners apply the
        // change.
        Messenger<bool>.Invoke("ChangeMusic", true);
    }

    void onNext()
    {
		int max_index = 0;
        int cur_index = 0;
		switch (GlobalVariables.gameType)
		{
			case GameType.Reading:
				cur_index = GlobalVariables.curReadingIndex;
				max_index = PlayerProfile.maxFreeLevelLessons;
				break;
			case GameType.Practice:
				cur_index = GlobalVariables.curPracticeIndex;
				max_index = PlayerProfile.maxFreeLevelLessons;
				break;
			case GameType.Minigames:
				cur_index = GlobalVariables.curLevel;
				max_index = PlayerProfile.maxFreeLevelMinigames;
				break;
        }


        // The free-limit check uses the next index. With a free limit of 5, moving from 3 to 4
        // goes ahead, and moving from 4 to 5 shows the full-version box when
        // HasEducationClubExpired returns true.
        if (cur_index + 1 >= max_index)
        {
            if (AldaRex.PR_User.User.HasEducationClubExpired())
            {
                Box_FullVersion.instance.Show();                
                return;
            }
        }
        FadeManager.instance.FadeIn();

        // The index is advanced before the delayed reload, so the reloaded scene opens the next
        // lesson.
        if (GlobalVariables.gameType == GameType.Reading)
        {
            GlobalVariables.curReadingIndex++;
            cur_index = GlobalVariables.curReadingIndex;
        }
        else
        {
            GlobalVariables.curPracticeIndex++;
            cur_index = GlobalVariables.curPracticeIndex;
        }

        Invoke("RestartGame", 0.6f);
    }

	void onPrevious()
    {
        // No lower bound is checked here, because Started disables this button at index 0.
        if (GlobalVariables.gameType == GameType.Reading)
        {
            GlobalVariables.curReadingIndex--;
			curIndex = GlobalVariables.curReadingIndex;
        }
        else
        {
            GlobalVariables.curPracticeIndex--;
			curIndex = GlobalVariables.curPracticeIndex;
		}

		FadeManager.instance.FadeIn();
		Invoke("RestartGame", 0.6f);
	}

	void RestartGame()
    {        
		// Reloads the current scene, which then takes the updated index from GlobalVariables.
		Application.LoadLevel(Application.loadedLevel);
    }

    void LoadMenu()
    {
		Application.LoadLevel("Menu");
    }
}
