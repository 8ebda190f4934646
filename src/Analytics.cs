/*
 * Keeps per-mode play statistics in stored key-value slots through BaseProfile and PlayerPrefsX.
 * It tracks accumulated play time, session counts, right and wrong answer counts, and a JSON list
 * of right/wrong results per mode and alphabet index. Each public method switches on GameType,
 * mapping Reading, Practice and Minigames to the readings, poems and minigames keys, and does
 * nothing or returns zero for any other value. The properties go straight to BaseProfile's getters
 * and setters and keep no copy in fields of their own. ClearAnalyticsData seeds the three
 * correction arrays that AddCorrectionAnalytics and GetCorrectionAnalytics index into.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Fixed string labels, one per kind of engagement; nothing in this file reads them.
/// </summary>
public class EngagementType
{
    public const string Readings = "readings";
    public const string Poems = "poems";
    public const string Minigames = "minigames";
    public const string UpgradeClicked = "upgrade-clicked";
    public const string Bought = "bought";
    public const string Ads = "ads";
}

public class Analytics : BaseProfile
{
    /// <summary>
    /// Storage key names; renaming any of these strings leaves values saved under the old key
    /// unread.
    /// </summary>
    static string prefTimeReadings = "TimeReadings";
    static string prefTimePoems = "TimePoems";
    static string prefTimeMinigames = "TimeMinigames";

    static string prefGamePlaysReadings = "GamePlaysReadings";
    static string prefGamePlaysPoems = "GamePlaysPoems";
    static string prefGamePlaysMinigames = "GamePlaysMinigames";

    /// <summary>
    /// Keys of the three correction string arrays, each indexed by alphabet type and holding one
    /// JSON-encoded list per index.
    /// </summary>
    public static string prefCurReadingsCorrection = "CurReadingsCorrection";
    public static string prefCurPoemsCorrection = "CurPoemsCorrection";
    public static string prefCurMinigamesCorrection = "CurMinigamesCorrection";

    public static string prefNumReadingsCorrect = "NumReadingsCorrect";
    public static string prefNumPoemsCorrect = "NumPoemsCorrect";
    public static string prefNumMinigamesCorrect = "NumMinigamesCorrect";

    public static string prefNumReadingsWrong = "NumReadingsWrong";
    public static string prefNumPoemsWrong = "NumPoemsWrong";
    public static string prefNumMinigamesWrong = "NumMinigamesWrong";

    /// <summary>
    /// Running total for readings; GetPlayingTimeString reads this float as seconds.
    /// </summary>
    static float TimeReadings
    {
        get
        {
            return (GetFloatValue (prefTimeReadings));
        }
        set
        {
            SetFloatValue (prefTimeReadings, value);
        }
    } 

    static float TimePoems
    {
        get
        {
            return (GetFloatValue (prefTimePoems));
        }
        set
        {
            SetFloatValue (prefTimePoems, value);
        }
    } 

    static float TimeMinigames
    {
        get
        {
            return (GetFloatValue (prefTimeMinigames));
        }
        set
        {
            SetFloatValue (prefTimeMinigames, value);
        }
    } 

    static int GamePlaysReadings
    {
        get
        {
            return (GetIntValue (prefGamePlaysReadings));
        }
        set
        {
            SetIntValue (prefGamePlaysReadings, value);
        }
    }

    static int GamePlaysPoems
    {
        get
        {
            return (GetIntValue (prefGamePlaysPoems));
        }
        set
        {
            SetIntValue (prefGamePlaysPoems, value);
        }
    }

    static int GamePlaysMinigames
    {
        get
        {
            return (GetIntValue (prefGamePlaysMinigames));
        }
        set
        {
            SetIntValue (prefGamePlaysMinigames, value);
        }
    }

    /// <summary>
    /// Reads the whole stored array and indexes it directly, so type must lie inside its length;
    /// the array ClearAnalyticsData writes has 35 slots.
    /// </summary>
    static string GetCurReadingsCorrection(int type)
    {
        return PlayerPrefsX.GetStringArray(prefCurReadingsCorrection)[type];
    }

    static string GetCurPoemsCorrection(int type)
    {
        return PlayerPrefsX.GetStringArray(prefCurPoemsCorrection)[type];
    }

    static string GetCurMinigamesCorrection(int type)
    {
        return PlayerPrefsX.GetStringArray(prefCurMinigamesCorrection)[type];
    }

    /// <summary>
    /// Replaces the entry at position type through BaseProfile's indexed array setter.
    /// </summary>
    static void SetCurReadingsCorrection(int type, string val)
    {
        SetStringArrayValueWithIndex(prefCurReadingsCorrection, type, val);
    }

    static void SetCurPoemsCorrection(int type, string val)
    {
        SetStringArrayValueWithIndex(prefCurPoemsCorrection, type, val);
    }

    static void SetCurMinigamesCorrection(int type, string val)
    {
        SetStringArrayValueWithIndex(prefCurMinigamesCorrection, type , val);
    }

    /// <summary>
    /// Correct-answer totals; in this class only AddRightWrong changes them, one at a time.
    /// </summary>
    static int NumReadingsCorrect
    {
        get
        {
            return (GetIntValue (prefNumReadingsCorrect));
        }
        set
        {
            SetIntValue (prefNumReadingsCorrect, value);
        }
    }

    static int NumPoemsCorrect
    {
        get
        {
            return (GetIntValue (prefNumPoemsCorrect));
        }
        set
        {
            SetIntValue (prefNumPoemsCorrect, value);
        }
    } 

    static int NumMinigamesCorrect
    {
        get
        {
            return (GetIntValue (prefNumMinigamesCorrect));
        }
        set
        {
            SetIntValue (prefNumMinigamesCorrect, value);
        }
    } 

    static int NumReadingsWrong
    {
        get
        {
            return (GetIntValue (prefNumReadingsWrong));
        }
        set
        {
            SetIntValue (prefNumReadingsWrong, value);
        }
    }

    static int NumPoemsWrong
    {
        get
        {
            return (GetIntValue (prefNumPoemsWrong));
        }
        set
        {
            SetIntValue (prefNumPoemsWrong, value);
        }
    }

    static int NumMinigamesWrong
    {
        get
        {
            return (GetIntValue (prefNumMinigamesWrong));
        }
        set
        {
            SetIntValue (prefNumMinigamesWrong, value);
        }
    }

    /// <summary>
    /// Adds val to the stored total, so callers pass the time elapsed since the last call, not a
    /// new total; Practice time goes under the poems key.
    /// </summary>
    public static void AddPlayingTime(GameType type, float val)
    {
        switch (type)
        {
            case GameType.Reading:
                TimeReadings += val;
                break;
            case GameType.Practice:
                TimePoems += val;
                break;
            case GameType.Minigames:
                TimeMinigames += val;
                break;

        }
    }

    /// <summary>
    /// Each ++ reads the stored count and writes it back plus one.
    /// </summary>
    public static void AddGamePlayCount(GameType type)
    {
        switch (type)
        {
            case GameType.Reading:
                GamePlaysReadings++;
                break;
            case GameType.Practice:
                GamePlaysPoems ++;
                break;
            case GameType.Minigames:
                GamePlaysMinigames ++;
                break;
        }
    }

    /// <summary>
    /// Routes one answer into either the correct or the wrong counter of its mode; the two counters
    /// are separate, so their sum is the number of answers recorded.
    /// </summary>
    public static void AddRightWrong(GameType type, bool bCorrect)
    {
        if (bCorrect == true)
        {
            switch (type)
            {
                case GameType.Reading:
                    NumReadingsCorrect ++;
                    break;
                case GameType.Practice:
                    NumPoemsCorrect ++;
                    break;
                case GameType.Minigames:
                    NumMinigamesCorrect ++;
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case GameType.Reading:
                    NumReadingsWrong ++;
                    break;
                case GameType.Practice:
                    NumPoemsWrong ++;
                    break;
                case GameType.Minigames:
                    NumMinigamesWrong ++;
                    break;
            }
        }
    }

    public static string GetPlayingTimeString(GameType type)
    {
        float total_time = 0f;
        switch (type)
        {
            case GameType.Reading:
                total_time = TimeReadings;
                break;
            case GameType.Practice:
                total_time = TimePoems;
                break;
            case GameType.Minigames:
                total_time = TimeMinigames;
                break;
        }

        // Worked case: 3725.4 gives hour 1, minute 125.4 / 60 truncated to 2 and second 5, so the
        // result is "1:2:5", with no zero padding and the fraction of a second dropped.
        int hour = (int)(total_time / 3600);
        int minute = (int)((total_time % 3600) / 60);
        int second = (int)(total_time % 60);
        int millis = (int)((total_time * 10) % 10);

        return  string.Format("{0}:{1}:{2}", Mathf.Abs(hour), Mathf.Abs(minute), Mathf.Abs(second));
    }

    /// <summary>
    /// Returns the raw float total, which Analytics_Generic divides by the session count to get an
    /// average.
    /// </summary>
    public static float GetPlayingTime(GameType type)
    {
        float total_time = 0;
        switch (type)
        {
            case GameType.Reading:
                total_time = TimeReadings;
                break;
            case GameType.Practice:
                total_time = TimePoems;
                break;
            case GameType.Minigames:
                total_time = TimeMinigames;
                break;
        }
        return total_time;
    }


    public static int GetGamePlaysCount(GameType type)
    {
        int plays = 0;
        switch (type)
        {
            case GameType.Reading:
                plays = GamePlaysReadings;
                break;
            case GameType.Practice:
                plays = GamePlaysPoems;
                break;
            case GameType.Minigames:
                plays = GamePlaysMinigames;
                break;
        }
        return plays;
    }

    /// <summary>
    /// These getters return 0 for a GameType outside the three handled cases, the same as for a
    /// mode never played.
    /// </summary>
    public static int GetWrongNum(GameType type)
    {
        int num = 0;
        switch (type)
        {
            case GameType.Reading:
                num = NumReadingsWrong;
                break;
            case GameType.Practice:
                num = NumPoemsWrong;
                break;
            case GameType.Minigames:
                num = NumMinigamesWrong;
                break;
        }
        return num;
    }

    public static int GetCorrectNum(GameType type)
    {
        int num = 0;
        switch (type)
        {
            case GameType.Reading:
                num = NumReadingsCorrect;
                break;
            case GameType.Practice:
                num = NumPoemsCorrect;
                break;
            case GameType.Minigames:
                num = NumMinigamesCorrect;
                break;
        }
        return num;
    }

    /// <summary>
    /// Resets only the correction arrays; time, session and answer counters stay as they are. The
    /// new array has 35 slots, each starting as null, which AddCorrectionAnalytics treats as no
    /// history yet.
    /// </summary>
    public static void ClearAnalyticsData()
    {
        string [] arrCorrected = new string[35];

        string[] prefKeys = new string [] {prefCurReadingsCorrection,
            prefCurPoemsCorrection,
            prefCurMinigamesCorrection};

        foreach(string key in prefKeys)
        {
            SetStringArrayValue(key, arrCorrected);
        }
        // Writes PlayerPrefs to disk at once instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Decodes the stored JSON for one mode and alphabet index into the ArrayList of booleans that
    /// AddCorrectionAnalytics builds; the cast expects the stored text to decode to an array.
    /// </summary>
    public static ArrayList GetCorrectionAnalytics(GameType type, int alphabetType)
    {
        string data = "";
        switch(type)
        {
            case GameType.Reading:
                data = GetCurReadingsCorrection(alphabetType);
                break;
            case GameType.Practice:
                data = GetCurPoemsCorrection(alphabetType);
                break;
            case GameType.Minigames:
                data = GetCurMinigamesCorrection(alphabetType);
                break;
        }

        ArrayList jsonArray_Data = (ArrayList)MiniJSON.jsonDecode (data);
        return jsonArray_Data;
    }

    /// <summary>
    /// Appends one result to a stored list: read the string for the mode and alphabet index, decode
    /// it, add bCorrect, encode it again and write it back.
    /// </summary>
    public static void AddCorrectionAnalytics(GameType type, int alphabetType, int index, bool bCorrect)
    {
        string data = "";
        switch(type)
        {
            case GameType.Reading:
                data = GetCurReadingsCorrection(alphabetType);
                break;
            case GameType.Practice:
                data = GetCurPoemsCorrection(alphabetType);
                break;
            case GameType.Minigames:
                data = GetCurMinigamesCorrection(alphabetType);
                break;
        }

        ArrayList jsonArray = new ArrayList();

        // A null or empty entry starts a new list, so a first correct answer stores [true]; a
        // later wrong answer decodes that list and stores [true,false].
        if (string.IsNullOrEmpty(data))
        {
            jsonArray.Add(bCorrect);

            data = MiniJSON.jsonEncode (jsonArray);

            print ("Array Data (FirstTime) " + data);
        }
        else
        {
            jsonArray = (ArrayList)MiniJSON.jsonDecode (data);
            jsonArray.Add(bCorrect);

            data = MiniJSON.jsonEncode (jsonArray);
            print ("Data : " + data);
        }
        // The mode switch is repeated so the encoded string goes back to the same slot it was read
        // from.
        switch(type)
        {
            case GameType.Reading:
                SetCurReadingsCorrection(alphabetType, data);
                break;
            case GameType.Practice:
                SetCurPoemsCorrection(alphabetType, data);
                break;
            case GameType.Minigames:
                SetCurMinigamesCorrection(alphabetType, data);
                break;
        }
    }
}
