/*
 * In-game HUD for a minigame that counts right and wrong answers, shows question progress and
 * removes a star for each wrong answer. Answers and progress arrive as Messenger events. They are
 * subscribed in OnEnable and removed in OnDisable, so they only update the HUD while it is
 * enabled. Home and restart start the fade and load a scene 0.6 seconds later.
 */
using UnityEngine;

public class HUDMinigamesMenu : Menu
{
	private static HUDMinigamesMenu s_Instance;
	public FontSelector txtTitle;
	public FontSelector txtQuestionProgress;
	public FontSelector txtRight;
	public FontSelector txtWrong;
	public UI_Button btnHome;
	public UI_Button btnRestart;
    public UI_ToggleButton btnMusic;
    public RectTransform[] stars;
    private int curRight, curWrong;

    public static HUDMinigamesMenu instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(HUDMinigamesMenu)) as HUDMinigamesMenu;
				if (s_Instance == null)
				{
					Debug.Log("Could not locate an HUDMinigamesMenu object. \n " +
						"You have to have exactly one HUDMinigamesMenu in the scene.");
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
        base.Started();

        btnHome.AddEventListener(gameObject, "onHome", "onSelectionChanged");
        btnRestart.AddEventListener(gameObject, "onRestart", "onSelectionChanged");
        btnMusic.ToggleOnOff(!PlayerProfile.MuteMusic);
        btnMusic.AddEventListener(gameObject, "onMusic", "onMusic");

        curRight = 0;
        curWrong = 0;
        // The counters are reset and the progress line is drawn with 0 before any QuestionAdded
        // event arrives.
        OnQuestionAdded(0);
        txtRight.SetText(curRight.ToString());
        txtWrong.SetText(curWrong.ToString());

        string[] titles = {"ID_TitleMinigame01", "ID_TitleMinigame02", "ID_TitleMinigame03",
                        "ID_TitleMinigame04", "ID_TitleMinigame05", "ID_TitleMinigame06",
                        "ID_TitleMinigame07", "ID_TitleMinigame08"
                    };
        // curLevel indexes the 8 minigame titles, so it must be in the range 0-7.
        txtTitle.SetText(titles[GlobalVariables.curLevel], true);
    }
	
	public override void SetupMenu()
	{
		base.SetupMenu();
		// Records the minigame selection menu as the last menu whenever this HUD is set up.
		GlobalVariables.lastMenu = MenuType.MinigamesSelectionMenu;
	}

    private void OnEnable()
    {
        Messenger<bool>.AddListener("BoxChosen", OnBoxChosen);
        Messenger<int>.AddListener("QuestionAdded", OnQuestionAdded);
    }

    private void OnDisable()
    {
        Messenger<bool>.RemoveListener("BoxChosen", OnBoxChosen);
		Messenger<int>.RemoveListener("QuestionAdded", OnQuestionAdded);
    }

	private void OnBoxChosen(bool val)
	{
        // A wrong answer lowers LevelBehaviors' star count, clamps it to 0-3, and shrinks the star
        // at the new count after 0.5 seconds. Example: 3 stars become 2 and stars[2] scales to
        // zero; at 0 the count stays at 0 and stars[0] is tweened again.
        if(!val)
        {
            LevelBehaviors.instance.numStars--;

            LevelBehaviors.instance.numStars = Mathf.Clamp(LevelBehaviors.instance.numStars, 0, 3);
            LeanTween.scale(stars[LevelBehaviors.instance.numStars], new Vector3(0, 0, 0), 0.5f).setDelay(0.5f).setEase(LeanTweenType.easeInQuart);
            curWrong++;
            txtWrong.SetText(curWrong.ToString());
        }
        else
        {
            curRight++;
            txtRight.SetText(curRight.ToString());
        }
        
        // Both outcomes pause the music through the Timer.
        Timer.instance.PauseMusic();
        
    }
    private void OnQuestionAdded(int curIndex)
    {
        
        // Shows the localised ID_Questions text, then the index passed in and LevelBehaviors'
        // NumTimesPerLevel in the form "current/total".
        string questionProgress = string.Format("{0} : {1}/{2}", Localisation.instance.GetText("ID_Questions"), curIndex, LevelBehaviors.instance.NumTimesPerLevel);
        txtQuestionProgress.SetText(questionProgress);
      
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
		Messenger<bool>.Invoke("ChangeMusic", true);
	}
	void onNext()
	{
		FadeManager.instance.FadeIn();
		Invoke("RestartGame", 0.6f);
	}

	void onPrevious()
    {
		FadeManager.instance.FadeIn();
		Invoke("RestartGame", 0.6f);
	}

	void RestartGame()
	{
		// Reloads the current scene to restart the minigame.
		Application.LoadLevel(Application.loadedLevel);
	}

	void LoadMenu()
	{
		Application.LoadLevel("Menu");
	}
}
