/*
 * Stores the player's settings and progress as named values through BaseProfile's typed getters
 * and setters and PlayerPrefsX arrays. These cover ad and unlock flags, language, sound mutes,
 * rating state, a sync flag, per-mode level indices and per-level minigame stars. The properties
 * read and write storage on each access. GetCurLevel and SetCurLevel map Reading, Practice and
 * Minigames to their index keys, and Analytics_Generic and Analytics_Overall read levels and star
 * totals from here. ClearSavedData wipes every stored key and then reseeds the few values read
 * later.
 */
using UnityEngine;

public class PlayerProfile : BaseProfile
{
    /// <summary>
    /// Key names for stored values; changing a string leaves data saved under the old key unread.
    /// </summary>
    static string prefHideAds = "HideAds";
    static string prefFullVersion = "FullVersion";
    public static string prefCurAds = "CurAds";

    static string prefCurReadingIndex = "CurReadingIndex";
    static string prefCurPracticeIndex = "CurPracticeIndex";
    static string prefCurMinigameIndex = "CurMinigameIndex";

    /// <summary>
    /// Key of the int array holding one star count per minigame level.
    /// </summary>
    static string prefMinigameStars = "MinigameStars ";

    static string prefWeeklyScore = "WeeklyScore";
    static string prefAllTimeScore = "AllTimeScore";

    static string prefLanguage = "Language";

    static string prefLifeStartTime = "LifeStartTime";

    static string prefAppList = "AppList";

    static string prefUnlockCodeActivated = "UnlockCodeActivated";


    static string prefReadingsCompleted = "ReadingsCompleted";
    static string prefPracticesCompleted = "PracticesCompleted";
    static string prefMinigamesCompleted = "MinigamesCompleted";

    static string prefNeedSync = "NeedSync";

    static string prefMuteMusic = "MuteMusic";
    static string prefMuteSFX = "MuteSFX";

    static string prefRating = "Rating";
    static string prefCanRate = "CanRate";

    static string prefPlayCount = "PlayCount";


    public  static bool NeedSync
    {
        get
        {
            return (GetBoolValue(prefNeedSync));
        }
        set
        {
            SetBoolValue(prefNeedSync, value);
        }
    }

    public static bool HideAds
    {
        get
        {
            return (GetBoolValue(prefHideAds));
        }
        set
        {
            SetBoolValue(prefHideAds, value);
        }
    }

    public static string Language
    {
        get
        {
            return (GetStringValue(prefLanguage));
        }
        set
        {
            SetStringValue(prefLanguage, value);
        }
    }

    /// <summary>
    /// Kept as text; ClearSavedData writes DateTime.UtcNow.ToString(), whose format follows the
    /// current culture, so any code reading it must parse it the same way.
    /// </summary>
    public static string LifeStartTime
    {
        get
        {
            return (GetStringValue(prefLifeStartTime));
        }
        set
        {
            SetStringValue(prefLifeStartTime, value);
        }
    }

    public static string AppList
    {
        get
        {
            return (GetStringValue(prefAppList));
        }
        set
        {
            SetStringValue(prefAppList, value);
        }
    }

    public  static bool UnlockCodeActivated
    {
        get
        {
            return (GetBoolValue(prefUnlockCodeActivated));
        }
        set
        {
            SetBoolValue(prefUnlockCodeActivated, value);
        }
    }

    public static bool ReadingsCompleted
    {
        get
        {
            return (GetBoolValue(prefReadingsCompleted));
        }
        set
        {
            SetBoolValue(prefReadingsCompleted, value);
        }
    }

    public static bool PracticesCompleted
    {
        get
        {
            return (GetBoolValue(prefPracticesCompleted));
        }
        set
        {
            SetBoolValue(prefPracticesCompleted, value);
        }
    }

    public static bool MinigamesCompleted
    {
        get
        {
            return (GetBoolValue(prefMinigamesCompleted));
        }
        set
        {
            SetBoolValue(prefMinigamesCompleted, value);
        }
    }


    public  static float CurAds
    {
        get
        {
            return GetFloatValue (prefCurAds);
        }
        set
        {
            SetFloatValue(prefCurAds, 
                value);
        }
    }

    /// <summary>
    /// Plain static fields rather than stored values, so any change made at run time is lost when
    /// the application restarts.
    /// </summary>
    public static int maxLevelReadings = 14;
    public static int maxLevelPoems = 22;
    public static int maxLevelMinigames = 8;

    public static int maxFreeLevelLessons = 3;
    public static int maxFreeLevelMinigames = 2;

    static int GetCurReadingIndex ()
    {
        return GetIntValue (prefCurReadingIndex);
    }

    static int GetCurPracticeIndex ()
    {
        return GetIntValue (prefCurPracticeIndex);
    }

    static int GetCurMinigameIndex ()
    {
        return GetIntValue (prefCurMinigameIndex);
    }


    static void SetCurReadingIndex (int val)
    {
        SetIntValue(prefCurReadingIndex, val);
    }

    static void SetCurPracticeIndex (int val)
    {
        SetIntValue(prefCurPracticeIndex, val);
    }
    static void SetCurMinigameIndex (int val)
    {
        SetIntValue(prefCurMinigameIndex, val);
    }

    /// <summary>
    /// Indexes the stored array directly, so index must be below its length; after ClearSavedData
    /// that means 0 to 14.
    /// </summary>
    public static int GetMinigameStarsFromIndex (int index)
    {
        return PlayerPrefsX.GetIntArray(prefMinigameStars) [index];
    }

    public static void SetMinigameStarsFromIndex (int index, int val)
    {
        SetIntArrayValueWithIndex(prefMinigameStars, 
            index, 
            val);
    }

    /// <summary>
    /// Adds every slot of the star array; stars of 3 and 2 with the rest zero give 5, which
    /// Analytics_Generic shows against 24.
    /// </summary>
    public static int GetTotalStarsForMinigame ()
    {
        int sum = 0;
        int [] arrCorrected = PlayerPrefsX.GetIntArray(prefMinigameStars);
        foreach (int i in arrCorrected) {
            sum += i;
        }
        return sum;
    }
    /// <summary>
    /// Maps each mode to its stored index; any other GameType returns 0.
    /// </summary>
    public static int GetCurLevel(GameType type)
    {
        int value = 0;
        switch(type)
        {
            case GameType.Reading:
                value = GetCurReadingIndex();
                break;
            case GameType.Practice:
                value = GetCurPracticeIndex();
                break;
            case GameType.Minigames:
                value = GetCurMinigameIndex();
                break;
        }
        return value;
    }

    /// <summary>
    /// Writes the index of the matching mode; any other GameType writes nothing.
    /// </summary>
    public static int SetCurLevel(GameType type, int val)
    {
        int value = 0;
        switch(type)
        {
            case GameType.Reading:
                SetCurReadingIndex(val);
                break;
            case GameType.Practice:
                SetCurPracticeIndex(val);
                break;
            case GameType.Minigames:
                SetCurMinigameIndex(val);
                break;
        }
        return value;
    }

    public static bool MuteMusic
    {
        get
        {
            return GetBoolValue (prefMuteMusic);
        }
        set
        {
            SetBoolValue (prefMuteMusic, value);
        }
    }

    public static bool MuteSFX
    {
        get
        {
            return GetBoolValue (prefMuteSFX);
        }
        set
        {
            SetBoolValue (prefMuteSFX, value);
        }
    }

    public static bool Rating
    {
        get
        {
            return GetBoolValue (prefRating);
        }
        set
        {
            SetBoolValue (prefRating, value);
        }
    }

    public static bool CanRate
    {
        get
        {
            return GetBoolValue (prefCanRate);
        }
        set
        {
            SetBoolValue (prefCanRate, value);
        }
    }

    public static int PlayCount
    {
        get
        {
            return GetIntValue (prefPlayCount);
        }
        set
        {
            SetIntValue (prefPlayCount, value);
        }
    }

    public static void ClearSavedData()
    {

        // Removes every PlayerPrefs key, not only those named in this class, so it has to run
        // before the reseeding below or the new values would be wiped too.
        PlayerPrefs.DeleteAll();

        // After the wipe, LifeStartTime gets the current UTC time and rating is allowed again.
        LifeStartTime = System.DateTime.UtcNow.ToString();
        CanRate = true;

        // Fifteen zeros make indices 0 to 14 valid for GetMinigameStarsFromIndex and make
        // GetTotalStarsForMinigame return 0.
        int [] arrCorrected = new int[15];
        string[] prefKeys = new string [] {prefMinigameStars};

        foreach(string key in prefKeys)
        {
            BaseProfile.SetIntArrayValue(key, arrCorrected);
        }

        // Writes the reset to disk at once instead of waiting for a normal quit.
        PlayerPrefs.Save();
    }
}
