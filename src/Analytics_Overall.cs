/*
 * Sets three progress bars, each to a mode's current level index divided by a fixed maximum: 15
 * for readings, 22 for practice and 8 for minigames.
 */
using UnityEngine;

public class Analytics_Overall : MonoBehaviour
{
    public UI_ProgressBar progressBarReadings;
    public UI_ProgressBar progressBarPoems;
    public UI_ProgressBar progressBarMinigames;

    int maxValReadings;
    int maxValPoems;
    int maxValMinigames;

    // Use this for initialization
    void Start ()
    {
        SetupAnalytics();
    }

    public void SetupAnalytics()
    {
        maxValReadings = 15;
        maxValPoems = 22;
        maxValMinigames = 8;

        // The float cast keeps the fraction, so level 11 of 22 gives 0.5.
        progressBarReadings.SetAmount((float)PlayerProfile.GetCurLevel(GameType.Reading) / maxValReadings);
        progressBarPoems.SetAmount((float)PlayerProfile.GetCurLevel(GameType.Practice) / maxValPoems);
        progressBarMinigames.SetAmount((float)PlayerProfile.GetCurLevel(GameType.Minigames) / maxValMinigames);
    }
}
