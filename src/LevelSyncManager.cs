using System.Collections.Generic;
using Newtonsoft.Json.Linq;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using AldaRex;

/// <summary>
/// Implementing game specific files to update player profile and configuration
/// </summary>

public class LevelSyncManager
{
    /// <summary>
    /// To be called upon login - sync all data to Player Prefs
    /// </summary>
    public static void SyncPlayerProfile()
    {
        GlobalVariables.Player = PR_Player.Player;
        if (GlobalVariables.Player == null)
            return;

        foreach (KeyValuePair<string, JToken> pair in GlobalVariables.Player.custom_data) {
            string key = pair.Key;
            string value = pair.Value.ToString();

            int result = 0;
            if (int.TryParse(value, out result))
                PlayerPrefs.SetInt(key, result);
            else
                PlayerPrefs.SetString(key, value);
        }
        PlayerPrefs.Save();
    }
}
