using UnityEngine;
using PathologicalGames;

/// <summary>
/// Counts up from StartTimer and stops updating once elapsed time reaches endMinute*60+endSecond.
/// </summary>
public class MyStopwatch : MonoBehaviour {

  public string strPrefix = "Stopwatch : ";

  public float endMinute, endSecond;

  int minutes, seconds, fraction;
  /* these variables are for storing time as shown on the timer */

  float startTime; 		/* Time  when timer started */

  float playTime; 		/* Playing time = current time - Start time ; that is the time played by player */

  float endTime; 		/* Time in seconds at which player wins */

  bool go; 			/* This variable is made so as to make timer function only when it is 
              allowed to. There are instances when timer needs to be stopped, then we will make it false */
  
  TextMesh txtmesh; 	/* this is the TextMesh variable through which we will display the timer */

  void Start()
  {
      if (!gameObject.GetComponent<TextMesh> ())
      {
          Debug.Log("This timer requires a 3D Text Mesh component");
          enabled = false;
          return;
      }

      /* now we set our TextMesh */
      txtmesh = gameObject.GetComponent<TextMesh> ();

      /* and start the timer */
      StartTimer ();

  }



  void Update () 
  {

    if(go)
    {
      playTime = Time.time - startTime;

      minutes = (int) (playTime/60f);
        seconds = (int) (playTime%60f);
        // fraction holds tenths of a second; 75.37 s shows as 1' 15" 3.
        fraction = (int) ((playTime*10f)%10f);


      txtmesh.text = strPrefix + string.Format("{0}' {1}\" {2}",minutes,seconds,fraction);
    }

    // Stopping happens after the frame that reached end time is drawn, so the display can pass the
    // end slightly.
    if (playTime >= endTime)
    {
      go = false;
    }

  }


    // Call this function whenever you want to start the timer
    public void StartTimer()
    {

        startTime = Time.time;		///* fetch the current time when we reset the counter
        // endMinute 2 and endSecond 30 give 150 s.
        endTime = endMinute * 60 + endSecond;	///* set the end time in seconds
        go=true;					///* allow Update function to do some work
    }

    /* call this function to Pause the timer */
    public void PauseTimer()
    {
      go=false;					///* stop Update function to do some work
    }


    /* call this to resume timer from the paused time */
    public void ResumeTimer()
    {
      // startTime moves on by the pause, so the display goes on from the time shown at the pause.
      startTime = Time.time - playTime;
      go=true;
    }
}
