/*
 * Controls a level scene. On Start it syncs the game type and current index with GlobalVariables
 * and picks the practice HUD. After 0.8 seconds it creates the in-game HUD box and instantiates
 * the GameResources prefab for the current index. onNext and onPrevious move the index within
 * bounds, write it back to the matching global, fade and reload the "Game" scene. onHome fades and
 * loads "Menu".
 */
using UnityEngine;

public class LevelBehaviors : MonoBehaviour
{
	private static LevelBehaviors s_Instance;
	public GameObject objHUD_Small;
	public GameObject objHUD_Full;
    public int CurIndex = 0;
    public int MaxIndex;
	public int NumTimesPerLevel = 3;
	public GameType gameType;
    public int numStars
	{
		get;
		set;
	}
	
	public static LevelBehaviors instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (LevelBehaviors)) as LevelBehaviors;
				if (s_Instance == null)
				Debug.Log("Could not locate an LevelBehaviors object. \n You have to have exactly one LevelBehaviors in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	void Awake ()
	{
	}

	float elapsedTime;

	// Use this for initialization
	void Start ()
	{
		numStars = 3;
		GlobalVariables.bGamePaused = false;

		// GameType.None in the inspector means the scene takes the global type. Any other value
		// overrides the global.
		if (gameType == GameType.None) {
			gameType = GlobalVariables.gameType;
		} else {
			GlobalVariables.gameType = gameType;
		}

        // A CurIndex of -1 means the index is read from the global for the game type. Any other
        // value is written to that global instead. Example: Practice with CurIndex 2 sets
        // curPracticeIndex to 2.
        if (CurIndex == -1)
        {
			switch (GlobalVariables.gameType) {
			case GameType.Reading:
				CurIndex = GlobalVariables.curReadingIndex;
				break;
			case GameType.Practice:
				CurIndex = GlobalVariables.curPracticeIndex;
				break;
			case GameType.Minigames:
				CurIndex = GlobalVariables.curLevel;
				break;
			}
        }
        else
        {
            switch (GlobalVariables.gameType)
            {
			case GameType.Reading:
				GlobalVariables.curReadingIndex = CurIndex;
				break;
			case GameType.Practice:
				GlobalVariables.curPracticeIndex = CurIndex;
				break;
			case GameType.Minigames:
				GlobalVariables.curLevel = CurIndex;
				break;
            }
        }

		// Practice index 0 shows the full HUD, and every later index shows the small one.
		if (GlobalVariables.gameType == GameType.Practice) {
			if (CurIndex == 0) {
				objHUD_Small.SetActive (false);
				objHUD_Full.SetActive (true);
			} else {
				objHUD_Full.SetActive (false);
				objHUD_Small.SetActive (true);
			}
		}
    
        // Invoke calls the method by its name string, so renaming CreateContents would silently
        // stop content from being created.
        Invoke("CreateContents", 0.8F);
    }

    private void CreateContents()
    {
        print("Creating Contents for : " + GlobalVariables.gameType);
	    print("Minigame Type  : " + GlobalVariables.minigameType);
			
        switch(GlobalVariables.gameType)
        {
		case GameType.Practice:
			IngameMenuManager.instance.CreateBox (IngameMenuType.HUD_Lessons);
			break;
		case GameType.Reading:
			IngameMenuManager.instance.CreateBox (IngameMenuType.HUD_Lessons);
			break;
		case GameType.Minigames:
			// The level index is cast directly to the enum, so MinigameType order must match level
			// order. Example: CurIndex 3 gives (MinigameType)3.
			GlobalVariables.minigameType = (MinigameType)CurIndex;
			IngameMenuManager.instance.CreateBox (IngameMenuType.HUD_Minigames);
			break;
        }


        switch(GlobalVariables.gameType)
        {
		case GameType.Reading:
			CreateContentReading ();
			break;
		case GameType.Practice:
			CreateContentPractice ();
			break;
		case GameType.Minigames:
			CreateContentMinigame ();
			break;
        }
    }

	private void CreateContentReading()
	{
		string title = Localisation.instance.GetText ("ID_Reading") + "-" + (GlobalVariables.curLevel + 1).ToString();
		
		// An index past the array's end throws. A slot left null by a failed load makes
		// Instantiate throw.
		Instantiate(GameResources.Readings[CurIndex]);
	}

	private void CreateContentPractice()
	{
		Instantiate(GameResources.Practices[CurIndex]);
	}

	private void CreateContentMinigame()
	{
			// Minigame levels instantiate a HUD prefab from the same index rather than a level
			// prefab.
			Instantiate(GameResources.HUDs[CurIndex]);
	}

	// Update is called once per frame
	void Update ()
	{
		elapsedTime += Time.deltaTime;
	}
	
	void onHome()
	{
        FadeManager.instance.FadeIn();
        Invoke("LoadMenu", 0.25F);
	}

	void onReplay()
	{
	}

	void onNext()
	{
		CurIndex ++;
		// The index is raised first and restored when it is out of bounds. Example: CurIndex 2,
		// MaxIndex 5 and unlocked level 2 give 3, which exceeds 2, so CurIndex returns to 2 and
		// nothing loads.
		if (CurIndex < MaxIndex && CurIndex <= PlayerProfile.GetCurLevel(GlobalVariables.gameType)) {
			if (GlobalVariables.gameType == GameType.Practice)
				GlobalVariables.curPracticeIndex = CurIndex;
			else if (GlobalVariables.gameType == GameType.Minigames)
				GlobalVariables.curLevel = CurIndex;
			else
				GlobalVariables.curReadingIndex = CurIndex;
			FadeManager.instance.FadeIn();
			// The 0.25-second delay gives the fade time to run before the scene changes.
			Invoke("LoadGame", 0.25F);
		} else
			CurIndex --;
	}

	void onPrevious()
	{
		CurIndex --;
		// Going back from 0 gives -1, which fails this check and is restored to 0.
		if (CurIndex >= 0) {
			if (GlobalVariables.gameType == GameType.Practice)
				GlobalVariables.curPracticeIndex = CurIndex;
			else if (GlobalVariables.gameType == GameType.Minigames)
				GlobalVariables.curLevel = CurIndex;
			else
				GlobalVariables.curReadingIndex = CurIndex;
			FadeManager.instance.FadeIn();
			Invoke("LoadGame", 0.25F);
		} else
			CurIndex ++;
	}

	void onClear()
	{

	}
	
	/// <summary>
	/// Registration in OnEnable is paired with removal in OnDisable so that a disabled or destroyed
	/// controller leaves no listener behind.
	/// </summary>
	void OnEnable()
	{
		Messenger<bool>.AddListener("DrawingEnded", OnDrawingEnded);
	}

	
	void OnDisable()
	{
		Messenger<bool>.RemoveListener("DrawingEnded", OnDrawingEnded);
	}
    
	void LoadMenu()
	{
        Application.LoadLevel("Menu");
    }

    void LoadGame()
    {
        Application.LoadLevel("Game");
    }

	void OnDrawingEnded(bool val)
	{
	}

	void OnMessageBoxOKClicked ()
	{
	}
}
