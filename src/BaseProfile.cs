using UnityEngine;

/// <summary>
/// Keyed storage behind PlayerProfile and Analytics. Every value is kept in PlayerPrefs under the
/// raw key, so other code (LevelSyncManager) can write the same keys directly: bools as int 0/1,
/// arrays through PlayerPrefsX under the same key. A missing key reads as 0, false or "".
/// </summary>
public class BaseProfile : MonoBehaviour
{
    public static float GetFloatValue(string key)
    {
        return PlayerPrefs.GetFloat(key, 0f);
    }

    public static void SetFloatValue(string key, float val)
    {
        PlayerPrefs.SetFloat(key, val);
    }

    public static int GetIntValue(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void SetIntValue(string key, int val)
    {
        PlayerPrefs.SetInt(key, val);
    }

    public static bool GetBoolValue(string key)
    {
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public static void SetBoolValue(string key, bool val)
    {
        PlayerPrefs.SetInt(key, val ? 1 : 0);
    }

    public static string GetStringValue(string key)
    {
        return PlayerPrefs.GetString(key, "");
    }

    public static void SetStringValue(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
    }

    /// <summary>
    /// PlayerPrefsX refuses null entries, so they are stored as "".
    /// </summary>
    public static void SetStringArrayValue(string key, string[] values)
    {
        string[] arr = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            arr[i] = values[i] ?? "";
        }
        PlayerPrefsX.SetStringArray(key, arr);
    }

    /// <summary>
    /// Read-modify-write of one entry; the array grows to hold index.
    /// </summary>
    public static void SetStringArrayValueWithIndex(string key, int index, string val)
    {
        string[] arr = PlayerPrefsX.GetStringArray(key);
        if (arr.Length <= index)
        {
            System.Array.Resize(ref arr, index + 1);
        }
        arr[index] = val;
        SetStringArrayValue(key, arr);
    }

    public static void SetIntArrayValue(string key, int[] values)
    {
        PlayerPrefsX.SetIntArray(key, values);
    }

    /// <summary>
    /// Read-modify-write of one entry; the array grows to hold index.
    /// </summary>
    public static void SetIntArrayValueWithIndex(string key, int index, int val)
    {
        int[] arr = PlayerPrefsX.GetIntArray(key);
        if (arr.Length <= index)
        {
            System.Array.Resize(ref arr, index + 1);
        }
        arr[index] = val;
        PlayerPrefsX.SetIntArray(key, arr);
    }
}
