/*
 * Counts a round's time down in seconds, keeping its time values in ObscuredFloat fields. Reset
 * sets both the remaining time and the original total, and stops the timer; StartTimer or
 * ResumeTimer then sets go. Update subtracts deltaTime while go is set and the global pause flag
 * is off, and fills the progress bar with remaining ÷ original. It starts the tick-tock sound once
 * remaining time falls to half, and when time reaches zero it stops and broadcasts "TimeEnded".
 * Callers are expected to Reset first and then StartTimer.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
    private static Timer s_Instance;

	public Image imgProgressBar;
    public FontSelector txtmesh;
	private float startMinute = 0;
	private float startSecond = 0;
	private AudioSource source;
	int minutes, seconds, fraction;
	
	ObscuredFloat origTime;
	
	ObscuredFloat startTime;

	ObscuredFloat playTime;

	bool go = false;

    bool bWarning = false;
    bool bAudioPlayed;

    public static Timer instance
    {
        get
        {
            // The scene lookup runs only while no instance is cached; later calls reuse the stored
            // reference.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Timer)) as Timer;
                if (s_Instance == null)
                    Debug.Log("Could not locate an Timer object. \n You have to have exactly one Timer in the scene.");
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        // Clearing the cached reference on quit means a later access searches the scene again.
        s_Instance = null;
    }

    // Use this for initialization
    void Awake()
    {
        startTime = 0f;
    }

    void Start()
    {
        bWarning = false;
        go = false;

        Reset(15f);
    }

    public void Reset(float time = 15f)
	{
        startTime = time;
        // Keeping the starting total lets the fill fraction be computed as the remaining time is
        // counted down.
        origTime = startTime;
        bAudioPlayed = false;
        go = false;

        imgProgressBar.fillAmount = 1;
        
        // The cast happens before the division; for example, 75.3 s gives minutes 1, seconds 15
        // and fraction 3.
        minutes = (int)startTime / 60;
        seconds = (int)startTime % 60;
        fraction = (int)(startTime * 10) % 10;

        if(!AldaRex.PR_Config.bReleaseVersion)
            print("Setting the time for the first time.");
    }

	public bool IsTimerActive()
	{
		return go;
	}

	public void PauseMusic()
	{
		go = false;
		
		// source stays null until the tick sound has played at least once.
		if(source!=null)
		{
			source.Pause();
			
		}
	}
	
	// Update is called once per frame
	void Update()
    {
        // Leaves immediately unless the timer is running and the game is not paused.
        if (!(go && !GlobalVariables.bGamePaused))
            return;

        if (go)
        {
            startTime = startTime - Time.deltaTime;

            minutes = (int)startTime / 60;
            seconds = (int)startTime % 60;
            fraction = (int)(startTime * 10) % 10;

            // For example, with origTime 10 and 4 s left, the bar fills to 0.4.
            float percentage = (float)startTime / (float)origTime;
			imgProgressBar.fillAmount = percentage;

            // bAudioPlayed keeps the tick sound from starting on every frame after the halfway
            // point; Reset clears it.
            if(percentage<=0.5f && !bAudioPlayed)
            {
                bAudioPlayed = true;
                source = SoundManager.instance.PlaySFX(SFXType.SFX_TickTock, Vector3.zero);
            }
        }


        // Clearing go before broadcasting means "TimeEnded" is sent once per countdown.
        if ( (float)startTime <= 0 && go)
        {
            go = false;
            Messenger<bool>.Invoke("TimeEnded", true);
        }
    }

    public void AddSeconds(float additionTime)
    {
        // origTime is unchanged here, so the fill fraction can rise after added time.
        startTime += additionTime;
    }

    public void StartTimer()
    {
        go = true;

        float percentage = (float)startTime / (float)origTime;
        imgProgressBar.fillAmount = percentage;

        // When a countdown is resumed at or below half its time, the tick sound starts right away
        // and bAudioPlayed is set.
        if (percentage <= 0.5f)
        {
            bAudioPlayed = true;
            source = SoundManager.instance.PlaySFX(SFXType.SFX_TickTock, Vector3.zero);
        }
    }

    public void PauseTimer()
    {
        go = false;
    }

    public void ResumeTimer()
    {
        go = true;
    }
}
