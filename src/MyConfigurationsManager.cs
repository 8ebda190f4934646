using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using AldaRex;

/// <summary>
/// Implementing game specific files to update player profile and configuration
/// </summary>

public class MyConfigurationsManager : ConfigurationsManager
{
    protected string strContents = "";
    protected string strQuestions = "";
    protected string strAudioGroups = "";
    protected string strAudioContents = "";
    protected string strFacebookShares = "";

    private static MyConfigurationsManager s_Instance = null;

    // This defines a static instance property that attempts to find the manager object in the scene and
    // returns it to the caller.
    public static MyConfigurationsManager instance {
        get {
            if (s_Instance == null) {
                //  FindObjectOfType(...) returns the first MyConfigurationsManager object in the scene.
                s_Instance =  FindObjectOfType(typeof(MyConfigurationsManager)) as MyConfigurationsManager;

                // If it is still null, log a warning
                if (s_Instance == null)
                    Debug.Log("Could not locate an MyConfigurationsManager object. \n You have to have exactly one MyConfigurationsManager in the scene.");
            }

            return s_Instance;
        }
    }

    void OnApplicationQuit () {
        // release reference on exit
        s_Instance = null;
    }

    /// <summary>
    /// To be call at any point in the game to get the latest configuration
    /// </summary>
	public override void DownloadLatestConfigurations(bool bForce = false)
	{
        base.DownloadLatestConfigurations(bForce);
    }

    public int BonusCredits
    {
        get {
            return PR_Utility.ParseInt(configs, "bonus_credits");
        }
    }

    public int BonusFacebookShare {
        get {
            return PR_Utility.ParseInt(configs, "bonus_facebook_share");
        }
    }

    public int BonusFacebookInvite {
        get {
            return PR_Utility.ParseInt(configs, "bonus_facebook_invite");
        }
    }

    public int BonusWatchAudio {
        get {
            return PR_Utility.ParseInt(configs, "bonus_watch_audio");
        }
    }

    public bool CanTransfer
    {
        get {
            return PR_Utility.ParseString(configs, "countries_to_allow_transfer", false).Contains(PR_NativeWrapper.NetworkCountryISO);
        }
    }

    public List<string> GetCustomerServiceNumbers()
    {
        if (PR_Profile.ConfigGlobalSettings == "")
        {
            Box_Message.instance.Show(gameObject, "Warning!", "Configuration file not available and you need to sync with the server again!", MessageBoxType.OK_CANCEL, 1, false);
            return new List<string>();
        }

        return PR_Extensions.toList(PR_Utility.ParseArray(configGame, "customer_service_numbers", 0));
    }

    public static bool IsFileExist(string filePath)
    {
        return File.Exists(filePath);
    }

    public static string GetApplicationPath()
    {
        return Application.persistentDataPath;
    }
}
