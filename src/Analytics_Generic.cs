/*
 * Fills one mode's statistics panel from Analytics and PlayerProfile: sessions, total and average
 * time, right and wrong counts, stars earned against a per-mode total, and a progress bar.
 * SetupAnalytics schedules ApplyChanges 0.2 seconds later, and ApplyChanges reads all values and
 * writes every text field in one pass.
 */
using UnityEngine;


public class Analytics_Generic : MonoBehaviour
{
    public GameType gameType;
    public UI_ProgressBar progressBar;
    public FontSelector txtStars;
    public FontSelector txtSessions;
    public FontSelector txtTotalTime;
    public FontSelector txtAverageTime;
    public FontSelector txtCorrectCount;
    public FontSelector txtWrongCount;

    /// <summary>
    /// Starting value only; ApplyChanges replaces it for each of the three modes.
    /// </summary>
    int totalStars = 78;

    int numCorrect = 0;
    int numWrong = 0;
    int totalSessions = 0;
    int curLevel = 0;
    int maxVal = 10;

    string totalTime;
    int numStars = 0;
    float averageTime = 0f;

    // Use this for initialization
    void Start ()
    {
        SetupAnalytics();
    }

    public void SetupAnalytics()
    {
        // Invoke finds the method by its name string, so renaming ApplyChanges breaks the refresh
        // without a compile error.
        Invoke("ApplyChanges", 0.2f);
    }

    void ApplyChanges()
    {
        numCorrect = Analytics.GetCorrectNum(gameType);
        numWrong = Analytics.GetWrongNum(gameType);
        totalSessions = Analytics.GetGamePlaysCount(gameType);
        totalTime = Analytics.GetPlayingTimeString(gameType);
        // The guard avoids dividing by zero before any session is counted; 300 seconds over 4
        // sessions gives 75.
        averageTime = totalSessions > 0 ? Analytics.GetPlayingTime(gameType) / totalSessions : 0f;
        curLevel = PlayerProfile.GetCurLevel(gameType);



        switch (gameType)
        {
            case GameType.Reading:
                maxVal = 15;
                totalStars = 45;
                // Three stars per level index, so level 5 shows 15/45.
                numStars = (PlayerProfile.GetCurLevel(GameType.Reading) * 3);
                break;
            case GameType.Practice:
                maxVal = 22;
                totalStars = 66;
                numStars = (PlayerProfile.GetCurLevel(GameType.Practice) * 3);
                break;
            case GameType.Minigames:
                maxVal = 8;
                totalStars = 24;
                // Minigames sum the per-level star array instead of counting three stars per
                // level.
                numStars = PlayerProfile.GetTotalStarsForMinigame();
                break;
        }
        // The float cast keeps the fraction, so level 6 of 15 gives 0.4 instead of integer 0.
        progressBar.SetAmount((float)curLevel / maxVal);
        txtStars.SetText(string.Format("{0}/{1}", numStars, totalStars), false, ELanguage.None, false);
        txtSessions.SetText(totalSessions.ToString(), false, ELanguage.None, false);
        txtTotalTime.SetText(totalTime.ToString(), false, ELanguage.None, false);
        txtAverageTime.SetText(averageTime.ToString(), false, ELanguage.None, false);
        txtCorrectCount.SetText(numCorrect.ToString(), false, ELanguage.None, false);
        txtWrongCount.SetText(numWrong.ToString(), false, ELanguage.None, false);
    }

    float GetPercent(int CurVal, int MaxVal)
    {
        return (float)CurVal/MaxVal;
    }
}
