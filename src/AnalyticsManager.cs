/*
 * Sends named gameplay and purchase events to Unity Analytics, each tagged with the current
 * player's id and name. The single scene instance is found on first access through the static
 * instance property and cached until the application quits. Every public Add method takes the same
 * path. It fetches the id and name through GetPlayerIDandName, builds a string-keyed dictionary,
 * and passes it with a fixed event name to the nested Analytics wrapper, which forwards it to
 * Unity's CustomEvent. The purchase methods also record an amount and a store type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Newtonsoft.Json;
using AldaRex;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// Each Add method's unqualified call to Analytics.CustomEvent binds to this nested class
    /// first, which passes the event name and dictionary unchanged to the fully qualified Unity
    /// method.
    /// </summary>
    static class Analytics { public static void CustomEvent(string name, Dictionary<string, object> data) { UnityEngine.Analytics.Analytics.CustomEvent(name, data); } } // the game's own Analytics class hides Unity's here
    private static AnalyticsManager s_Instance;
    private float elapasedTime = 0;
    private ArrayList analyticsData;

    /// <summary>
    /// Looks up the component lazily and caches it, so only the first access after startup or quit
    /// searches the scene. If no AnalyticsManager exists, it logs a message and returns null, so
    /// callers get null rather than an exception.
    /// </summary>
    public static AnalyticsManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(AnalyticsManager)) as AnalyticsManager;

                if (s_Instance == null)
                {

                    Debug.Log(
                        "Could not locate an AnalyticsManager object. \n You have to have exactly one AnalyticsManager in the scene.");
                }

            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Clears the cached reference on quit, so any later access of instance runs the scene search
    /// again.
    /// </summary>
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    /// <summary>
    /// Like the other parameterless events, this sends only player_id and name. Both are empty
    /// strings when no player is loaded, and the event is still sent.
    /// </summary>
    public void AddShareOnFacebook()
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "share_on_facebook";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    public void AddFacebookFriendsInvited()
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "facebook_friends_invited";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    public void AddGalnevioProfileCreated()
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "galnevio_profile_created";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    public void AddWatchRewardedVideo()
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "watched_rewarded_video";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    public void AddPlayGameSession()
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "game_session_played";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    /// <summary>
    /// The purchase events add amount and store_type exactly as passed, with no range or null
    /// check. For example, AddCoinBought(500, "shop") sends coins_bought with player_id, name,
    /// amount 500 and store_type "shop".
    /// </summary>
    public void AddCoinBought(int amount, string store_type)
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "coins_bought";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
            {"amount", amount},
            {"store_type", store_type},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    public void AddGemBought(int amount, string store_type)
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "gems_bought";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
            {"amount", amount},
            {"store_type", store_type},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    public void AddVIPBought(int amount, string store_type)
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "vip_bought";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
            {"amount", amount},
            {"store_type", store_type},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    public void AddCarBought(int amount, string store_type)
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "car_bought";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
            {"amount", amount},
            {"store_type", store_type},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    public void AddTicketBought(int amount, string store_type)
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "ticket_bought";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
            {"amount", amount},
            {"store_type", store_type},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    public void AddExpBought(int amount, string store_type)
    {
        string playerID = "";
        string playerName = "";
        GetPlayerIDandName(out playerID, out playerName);

        string eventName = "experience_bought";
        Dictionary<string, object> analyticsValues = new Dictionary<string, object>
        {
            {"player_id", playerID},
            {"name", playerName},
            {"amount", amount},
            {"store_type", store_type},
        };

        Analytics.CustomEvent(eventName, analyticsValues);
    }

    /// <summary>
    /// Both out parameters must be assigned on every path, which is why the else branch sets them
    /// to empty strings. As a result, the callers' own "" initial values are always overwritten.
    /// </summary>
    void GetPlayerIDandName(out string strID, out string strName)
    {
        if(GlobalVariables.Player != null) {
            strID = GlobalVariables.Player.my_id;
			strName = GlobalVariables.Player.name;
        }
        else
        {
            strID = "";
            strName = "";
		}
    }

	/// <summary>
	/// Returns an empty gender and age 0 when PR_User.User is null, so callers cannot tell a
	/// missing user from one with empty data.
	/// </summary>
	void GetUserGenderAndAge(out string strGender, out int Age)
    {
        if(PR_User.User != null) {
			strGender = PR_User.User.gender;
			Age = PR_User.User.age;
        }
        else
        {
            strGender = "";
			Age = 0;
		}
    }
}
