/*
 * End-of-level result screen shared by readings, practices and minigames, with
 * GlobalVariables.gameType choosing which index and maxima apply. SetupMenu sets the pause flag,
 * checks whether the last level of the type was just finished, and takes the star count from
 * LevelBehaviors. It then shows the won or lost image, sound and random message, saves progress
 * and starts the star animation. Restart, Next and Exit each start a fade and load a scene 0.6
 * seconds later through Invoke.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class SummaryMenu : Menu
{
    public Sprite spriteObjWon;
    public Sprite spriteObjLost;

    public Image imgStatus;

    /// <summary>
    /// Also bounds the loop in DoStarsAnimations, so it must not exceed stars.Length or the three
    /// star sounds.
    /// </summary>
    protected int numStars;

    public RectTransform[] stars;

    public UI_Button btnRestart;
    public UI_Button btnNext;
    public UI_Button btnExit;

    public FontSelector txtSummaryStatus;

    protected bool bWon;

    protected override void Started()
    {
        base.Started();

        // Handlers are bound by method-name string, so overrides in subclasses keep these names.
        btnRestart.AddEventListener(gameObject, "onRestart");
        btnNext.AddEventListener(gameObject, "onNext");
        btnExit.AddEventListener(gameObject, "onExit");
    }

    public override void SetupMenu()
    {
        base.SetupMenu();

        GlobalVariables.bGamePaused = true;

        CheckMaximumLevels();

        numStars = LevelBehaviors.instance.numStars;

        // All stars start at scale zero; DoStarsAnimations grows only the first numStars back to
        // full size.
        for(int i = 0; i < stars.Length; i++)
        {
            stars[i].localScale = Vector3.zero;
        }

        // Zero stars counts as a loss and disables Next. Any positive count is a win.
        if(numStars > 0)
        {
            if(imgStatus != null)
            {
                imgStatus.sprite = spriteObjWon;
            }

            bWon = true;

            SoundManager.instance.PlaySFX(SFXType.SFX_SummaryWin, Vector3.zero, 1.0f);
        }
        else
        {
            if(imgStatus != null)
            {
                imgStatus.sprite = spriteObjLost;
            }

            bWon = false;

            SoundManager.instance.PlaySFX(SFXType.SFX_SummaryLost, Vector3.zero, 1.0f);

            btnNext.SetInteractable(false);
        }

        string[] messagesWin = {"ID_CongratulationWonMessageA", "ID_CongratulationWonMessageB", "ID_CongratulationWonMessageC"};
        string[] messagesLost = {"ID_LostMessageA", "ID_LostMessageB", "ID_LostMessageC"};

        if(bWon)
        {
            txtSummaryStatus.SetText(messagesWin[Random.Range(0, messagesWin.Length)]);
        }
        else
        {
            txtSummaryStatus.SetText(messagesLost[Random.Range(0, messagesWin.Length)]);
        }

        UpdateProfile();

        StartCoroutine(DoStarsAnimations());
    }

    protected virtual void CheckMaximumLevels()
    {
        int index = 0;
        int curMax = 0;

        switch(GlobalVariables.gameType)
        {
            case GameType.Reading:
            {
                index = GlobalVariables.curReadingIndex;
                curMax = PlayerProfile.maxLevelReadings;
                break;
            }

            case GameType.Practice:
            {
                index = GlobalVariables.curPracticeIndex;
                curMax = PlayerProfile.maxLevelPoems;
                break;
            }

            case GameType.Minigames:
            {
                index = GlobalVariables.curLevel;
                curMax = PlayerProfile.maxLevelMinigames;
                break;
            }
        }

        // The check is true on the last level of the type. Example: index 9 with maxLevelReadings
        // 10 gives 10 >= 10. Next is then always disabled, while the share and the completed flag
        // happen only the first time, when the stored flag is still false.
        if(index + 1 >= curMax)
        {
            string text = "";
            bool bCompleted = false;

            switch(GlobalVariables.gameType)
            {
                case GameType.Reading:
                {
                    text = "Readings";
                    bCompleted = PlayerProfile.ReadingsCompleted;
                    break;
                }
                
                case GameType.Practice:
                {
                    text = "Practices";
                    bCompleted = PlayerProfile.PracticesCompleted;
                    break;
                }

                case GameType.Minigames:
                {
                    text = "Minigames";
                    bCompleted = PlayerProfile.MinigamesCompleted;
                    break;
                }
            }

            if(!bCompleted)
            {
                // For readings this gives the title "Readings completed!".
                string title = text + " completed!";
                string description = string.Format("WOW! My child just completed all the lessons \"{0}\" from Grade 01 Myanmar Application", text);

                FacebookManager.instance.ShareOnFacebook(title, description);

                switch(GlobalVariables.gameType)
                {
                    case GameType.Reading:
                    {
                        PlayerProfile.ReadingsCompleted = true;
                        break;
                    }
                    
                    case GameType.Practice:
                    {
                        PlayerProfile.PracticesCompleted = true;
                        break;
                    }

                    case GameType.Minigames:
                    {
                        PlayerProfile.MinigamesCompleted = true;
                        break;
                    }
                }
            }
            btnNext.SetInteractable(false);
        }
    }

    /// <summary>
    /// Progress advances only on a win and only when level + 1 reaches or passes the saved level,
    /// so replaying an earlier level never lowers it. The star record is overwritten when the new
    /// count equals or beats it: record 2 with 3 stars saves 3, while 1 star keeps 2.
    /// </summary>
    protected virtual void UpdateProfile()
    {
        int curMaxLevel = PlayerProfile.GetCurLevel(GlobalVariables.gameType);
        int level = GlobalVariables.curLevel;

        if (level + 1 >= curMaxLevel && bWon)
        {
            PlayerProfile.SetCurLevel(GlobalVariables.gameType, level + 1);
        }

        int starsRecord = PlayerProfile.GetMinigameStarsFromIndex(level);
        
        if (numStars >= starsRecord)
        {
            PlayerProfile.SetMinigameStarsFromIndex(level, numStars);
        }
    }

    /// <summary>
    /// Waits 1.5 seconds, then for each earned star plays the next sound and scales that star to
    /// full size over 0.5 seconds. Stars start 0.4 seconds apart, so consecutive tweens overlap.
    /// </summary>
    protected IEnumerator DoStarsAnimations()
    {
        yield return new WaitForSeconds(1.5f);

        SFXType[] types = { SFXType.SFX_Star01, SFXType.SFX_Star02, SFXType.SFX_Star03 };

        for (int i = 0; i < numStars; i++)
        {
            SoundManager.instance.PlaySFX(types[i], Vector3.zero, 1.0f);
            LeanTween.scale(stars[i], new Vector3(1.0f, 1.0f, 1.0f), 0.5f).setEase(LeanTweenType.easeOutQuart);

            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// RestartGame reloads the current scene 0.6 seconds after the fade starts.
    /// </summary>
    protected virtual void onRestart()
    {
        FadeManager.instance.FadeIn();
        Invoke("RestartGame", 0.6f);
    }

    /// <summary>
    /// Readings and practices share the maxFreeLevelLessons limit. Example: limit 5 and
    /// curReadingIndex 4 gives 5 &gt;= 5, so an expired club opens Box_FullVersion and the index
    /// stays unchanged. Otherwise the index is incremented and the same scene reloads with the new
    /// level.
    /// </summary>
    protected virtual void onNext()
    {
        int maxLevels = 0;
        int curLevel = 0;

        switch(GlobalVariables.gameType)
        {
            case GameType.Reading:
            {
                curLevel = GlobalVariables.curReadingIndex;
                maxLevels = PlayerProfile.maxFreeLevelLessons;
                break;
            }
            
            case GameType.Practice:
            {
                curLevel = GlobalVariables.curPracticeIndex;
                maxLevels = PlayerProfile.maxFreeLevelLessons;
                break;
            }

            case GameType.Minigames:
            {
                curLevel = GlobalVariables.curLevel;
                maxLevels = PlayerProfile.maxFreeLevelMinigames;
                break;
            }
        }

        if(curLevel + 1 >= maxLevels && AldaRex.PR_User.User.HasEducationClubExpired())
        {
            Box_FullVersion.instance.Show();
            return;
        }

        switch(GlobalVariables.gameType)
        {
            case GameType.Reading:
            {
                GlobalVariables.curReadingIndex += 1;
                break;
            }
            
            case GameType.Practice:
            {
                GlobalVariables.curPracticeIndex += 1;
                break;
            }

            case GameType.Minigames:
            {
                GlobalVariables.curLevel += 1;
                break;
            }
        }

        FadeManager.instance.FadeIn();
        Invoke("RestartGame", 0.6f);
    }

    protected virtual void onExit()
    {
        // Only logs the last menu; the "Menu" scene is always loaded after the fade.
        Debug.Log("Last menu : " + GlobalVariables.lastMenu);

        FadeManager.instance.FadeIn();
        Invoke("LoadMenu", 0.6f);
    }

    void LoadMenu()
    {
        Application.LoadLevel("Menu");
    }

    void RestartGame()
    {
        // Reloads the scene currently loaded, by its build index.
        Application.LoadLevel(Application.loadedLevel);
    }
}
