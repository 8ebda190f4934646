/*
 * Five-second tap-counting game. StartGame opens the HUD and starts the clock, and Update counts
 * down unless the game is paused or not started. Each ClickedOnScreen message received while
 * running adds one to the score. When time runs out, the game ends and a summary menu is created.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTapTap : MonoBehaviour
{
	public Text txtTimer = null;
	public Text txtScore = null;

	float timeLeft = 5.0f;
	bool bGameStarted = false;

	private static GameTapTap s_Instance;
	public static GameTapTap instance
	{
		get{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(GameTapTap)) as GameTapTap;
				
				if (s_Instance == null)
					Debug.Log ("Could not locate an GameTapTap object. \n You have to have exactly one GameTapTap in the scene.");
			}
			
			return s_Instance;
		}
	}
	
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    int _numTap = 0;
    public int numTap
    {
    	get{
    		return _numTap;
    	}

    	set{
    		_numTap = value;
    	}
    }

	void Start()
	{
		
	}

	public void StartGame()
	{
		IngameMenuManager.instance.CreateBox(IngameMenuType.HUDMenu);
		bGameStarted = true;
	}

	public void EndGame()
	{
		bGameStarted = false;
	}

	void Update()
    {
    	if (GlobalVariables.bGamePaused  ||  !bGameStarted)
    		return;

    	timeLeft -= Time.deltaTime;
	    // EndGame clears bGameStarted, so this branch and the summary menu run only once. The
	    // timer text still updates this frame.
	    if (timeLeft <= 0)
	    {
	    	EndGame();

	    	IngameMenuManager.instance.CreateBox(IngameMenuType.SummaryMenu);
	    }

	    // Rounds up, so 4.2 seconds shows 5 and -0.01 shows 0.
	    txtTimer.text = "Time Left : " + Mathf.CeilToInt(timeLeft);
    }

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled object from
        // counting taps.
        Messenger<TouchInfo3D>.AddListener("ClickedOnScreen", OnTap);
    }

    void OnDisable()
    {
        Messenger<TouchInfo3D>.RemoveListener("ClickedOnScreen", OnTap);
    }

    void OnTap(TouchInfo3D touchInfo)
    {
    	if (!bGameStarted)
    		return;

    	numTap++;
    	txtScore.text = "Score : " + numTap;
    }
}
