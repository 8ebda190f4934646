/*
 * Sets up one level tile in a selection list and, when the tile is pressed, starts the matching
 * game scene. Initialise compares the tile's index with the profile's current level to decide
 * whether the lock and status objects show, then picks the sprite, the caption and, for minigames,
 * the stars. onClicked stores the index into the GlobalVariables slot for the current game type,
 * may show the full-version box instead, and otherwise starts the fade and loads the scene in
 * LoadGame 0.6 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using AldaRex;

public class ContentButton : UI_Button
{
	public int index;
	public FontSelector txtNum;
	public GameObject objStatus;
	public GameObject objLock;
	public GameType contentType;
	public Image image;
	public GameObject[] Stars;
    public Sprite[] spriteReadings;
    public Sprite[] spritePractices;
    public Sprite[] spriteMinigames;
    private string[] titlePoems = { "ID_TitlePoem01", "ID_TitlePoem02", "ID_TitlePoem03",
                                    "ID_TitlePoem04", "ID_TitlePoem05", "ID_TitlePoem06",
                                    "ID_TitlePoem07", "ID_TitlePoem08", "ID_TitlePoem09",
                                    "ID_TitlePoem10", "ID_TitlePoem11", "ID_TitlePoem12",
                                    "ID_TitlePoem13", "ID_TitlePoem14", "ID_TitlePoem15",
                                    "ID_TitlePoem16", "ID_TitlePoem17", "ID_TitlePoem18",
                                    "ID_TitlePoem19", "ID_TitlePoem20", "ID_TitlePoem21",
                                    "ID_TitlePoem22"
                                };

    private string[] titleShortMinigames = { "ID_ShortTitleMinigame01",
                                    "ID_ShortTitleMinigame02", "ID_ShortTitleMinigame03",
                                    "ID_ShortTitleMinigame04", "ID_ShortTitleMinigame05",
                                    "ID_ShortTitleMinigame06", "ID_ShortTitleMinigame07",
                                    "ID_ShortTitleMinigame08"
                                };
    UI_Button btnContent;
    public void Initialise(GameType contentType, int index)
    {
          
        this.contentType = contentType;
		this.index = index;
		// A tile at or past the current level hides objStatus, and a tile at or below it hides the
		// lock, so the tile equal to the current level shows neither. Example: with a current
		// level of 3, tiles 0-2 keep their status, tile 3 is open without status, and tile 4 and
		// up stay locked and not interactable.
		int curIndex = PlayerProfile.GetCurLevel(contentType);
        if (index >= curIndex && objStatus)
			objStatus.SetActive(false);
		
		if (curIndex >= index)
			objLock.SetActive(false);
        else
            SetInteractable(false);
        
       
        Sprite s = null;
		// The index goes straight into the sprite and title arrays, so it must be below each
		// array's length: 22 poem titles and 8 minigame titles.
		switch (contentType)
		{
			case GameType.Reading:                
                s = spriteReadings[index];
                txtNum.SetText((index + 1).ToString());
                break;
			case GameType.Practice:
                txtNum.SetText(titlePoems[index], true);
                s = spritePractices[index];
                break;
			case GameType.Minigames:
				int numStars = PlayerProfile.GetMinigameStarsFromIndex(index);
				for (int i = 0; i < numStars; i++)
					Stars[i].SetActive(true);
				txtNum.SetText(titleShortMinigames[index], true);
                s = spriteMinigames[index];
                break;
		}
        image.sprite = s;
    }

    protected override void onClicked()
	{
        int max_index = 0;
		// This switches on GlobalVariables.gameType, not on this tile's contentType, so the two
		// must agree for the index to land in the right slot.
		switch (GlobalVariables.gameType)
		{
			case GameType.Reading:				
				GlobalVariables.curReadingIndex = index;
				max_index = PlayerProfile.maxFreeLevelLessons;
				break;
			case GameType.Practice:	
				GlobalVariables.curPracticeIndex = index;
				max_index = PlayerProfile.maxFreeLevelLessons;
				break;
			case GameType.Minigames:
				GlobalVariables.curLevel = index;
				max_index = PlayerProfile.maxFreeLevelMinigames;
				break;
        }

        // Only indices at or past the free limit are checked. Example: with a free limit of 5,
        // index 4 always loads, while index 5 shows the full-version box when
        // HasEducationClubExpired returns true.
        if(index >= max_index)
        {
            if(PR_User.User.HasEducationClubExpired())
            {
                Box_FullVersion.instance.Show();
                return;
            }
        }
      
        FadeManager.instance.FadeIn();
		// The delay lets the fade run before the scene changes. LoadGame is invoked by its name,
		// so renaming the method breaks this call.
		Invoke("LoadGame", 0.6f);
	}

	void LoadGame()
	{
		switch (GlobalVariables.gameType)
		{
            case GameType.Reading:
                
                Application.LoadLevel("Game_Reading");
				break;
			case GameType.Practice:
				Application.LoadLevel("Game_Practice");
				break;
			case GameType.Minigames:
				Application.LoadLevel("Game_Minigames");
				break;
		}		
	}
}
