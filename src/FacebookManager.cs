/*
 * Routes the game's Facebook actions (link sharing, score sharing and friend invites) through the
 * Facebook Unity SDK. It turns their results into credits, analytics counts and UI feedback. Each
 * public entry point first checks FB.IsLoggedIn and starts a login instead when the player is
 * logged out. Link shares and invites show the busy indicator before calling the SDK, and their
 * result callbacks hide it. The invite reward uses the numFriends field: onInviteResult sets it,
 * and callbackUpdateCreditsFBInvite reads it again after the credit request returns.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

using AldaRex;

using Facebook.Unity;
using Facebook.MiniJSON;

public class FacebookManager : MonoBehaviour {
    private static FacebookManager s_Instance;
    /// <summary>
    /// Finds the scene's FacebookManager on first access and caches it. When none exists, it logs
    /// and returns null, so callers get null rather than an exception.
    /// </summary>
    public static FacebookManager instance{
		get {
			if (s_Instance == null){
				s_Instance = FindObjectOfType(typeof(FacebookManager)) as FacebookManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
			}
			return s_Instance;
		}
	}
	

	private void OnApplicationQuit () 
	{
		// Drops the cached reference on quit, so a later access searches the scene again instead
		// of reusing this object.
		s_Instance = null;
	}

    string strTitle;
    string strDescription;

    bool bSharing;
    /// <summary>
    /// Friend count from the last successful invite. callbackUpdateCreditsFBInvite reuses it to
    /// show the same clamped total that was credited.
    /// </summary>
    int numFriends;
    public void ShareOnFacebook (string titleID, string descriptionID) {
        if (FB.IsLoggedIn) {
            // Both strings are looked up with an explicit ELanguage value, unlike the other
            // GetText calls in this class.
            strTitle = Localisation.instance.GetText(titleID, ELanguage.Myanmar_Zawgyi);
            strDescription = Localisation.instance.GetText(descriptionID, ELanguage.Myanmar_Zawgyi);
            
            Box_BusyIndicator.instance.Show();
            Config_Links.GetStoreLink();
            string strIconLink = Config_Links.Icon_Link;

            FB.ShareLink(new System.Uri("https://share.example/game/landing_page/5d1b2cd50d9ec34c244499aa"), strTitle, strDescription, new System.Uri(strIconLink), callback: onShareResult);

            // ShareCount goes up when the dialog is requested, before the result is known, so
            // cancelled shares are counted too.
            PR_Profile.ShareCount++;

        } else {
            // When logged out, only the login is started; this method does not retry the share
            // afterwards.
            AldaRex.AldaRex.LoginWithFacebook();
        }
    }

    public void ShareOnFacebook(PR_FacebookShare facebookShare)
    {
        if (FB.IsLoggedIn)
        {
            Box_BusyIndicator.instance.Show();
            Config_Links.GetStoreLink();
            string strIconLink = Config_Links.Icon_Link;

            // The link comes from PR_Applink using the share's my_id, so each shared item gets its
            // own URL. Title and description are passed as given, without localization.
            FB.ShareLink(new System.Uri(PR_Applink.GetShareURL(facebookShare.my_id)), facebookShare.title, facebookShare.description, new System.Uri(strIconLink), callback: onShareResult);

            PR_Profile.ShareCount++;

        }
        else
        {
            AldaRex.AldaRex.LoginWithFacebook();
        }
    }

    public void ShareScoresOnFacebook(int scores)
    {
        if (FB.IsLoggedIn)
        {
            string title = Localisation.instance.GetText("ID_NewHighscore");
            // The localized text is used as a format string with the score as argument 0.
            string description = string.Format(Localisation.instance.GetText("ID_FBShareScores"), scores);
            string strLink1 = Config_Links.GetStoreLink();
            string strIconLink = Config_Links.Icon_Link;

            // No busy indicator is shown here, and onShareScoresResult does not hide one.
            FB.ShareLink(new System.Uri(strLink1), title, description, new System.Uri(strIconLink), callback: onShareScoresResult);
        }
        else
        {
            AldaRex.AldaRex.LoginWithFacebook();
        }
    }

    public void InviteFriends (string title, string description) {
        // Reset before the login check, so an invite that never reaches the SDK does not keep the
        // previous count.
        numFriends = 0;
        if (FB.IsLoggedIn) {

            Box_BusyIndicator.instance.Show();

            Config_Links.GetStoreLink();
            string strIconLink = Config_Links.Icon_Link;

            strTitle = Localisation.instance.GetText(title);
            strDescription = Localisation.instance.GetText(description);

            string[] filters = new string[] { };

            List<object> exFilter = new List<object>();
            // The app_non_users filter limits the request dialog to friends who have not installed
            // the app.
            exFilter.Add("app_non_users");

            // The title argument is string.Empty, so the localized title is not sent; the
            // description becomes the request message.
            FB.AppRequest(strDescription, null, exFilter, null, 0, string.Empty, string.Empty, callback: onInviteResult);
            // InviteCount is counted when the dialog opens, whether or not anyone is invited.
            PR_Profile.InviteCount++;
        } else {
            AldaRex.AldaRex.LoginWithFacebook();
            bSharing = true;
        }
    }
    
    /// <summary>
    /// The handlers are attached only while enabled, and OnDisable removes the same ones, so the
    /// events stop calling this component when it is disabled.
    /// </summary>
    void OnEnable () {
        PR_Events.onUserRegistered += onUserRegistered;
        PR_AdsEvents.onCoinsRewarded += onCoinsRewarded;
    }

    void OnDisable () {
        PR_Events.onUserRegistered -= onUserRegistered;
        PR_AdsEvents.onCoinsRewarded -= onCoinsRewarded;
    }
    void onUserRegistered(bool val) {
    }

    void onCoinsRewarded (bool val) {
        // The fixed 10000 is both shown in the message and credited below, so the two literals
        // must change together.
        string strMessage = string.Format(Localisation.instance.GetText("ID_Reward_Video"), 10000);
        Box_Message.instance.Show(this.gameObject, Localisation.instance.GetText("ID_Successful"), strMessage, MessageBoxType.OK, 1, false);
        PR_PlayerBase.AddCredits(10000, "rewarded_1000", "video");
    }

    void onShareResult (IShareResult result) {
        Box_BusyIndicator.instance.Hide();
        bSharing = false;
        // A cancelled or failed share only hides the indicator. Only a success is counted in
        // analytics and shows a toast.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error)) {

        } else {
            AnalyticsManager.instance.AddShareOnFacebook();
            Box_Toast.instance.Show("ID_Success", true);
        }
    }
    void onShareScoresResult(IShareResult result)
    {
        bSharing = false;
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {

        }
        else
        {
            // Score shares grant BonusFacebookShare credits directly, without a result callback
            // that confirms the grant.
            PR_PlayerBase.AddCredits(MyConfigurationsManager.instance.BonusFacebookShare, "share_scores", PR_Config.instance.appSKU);
            AnalyticsManager.instance.AddShareOnFacebook();
        }
    }
    void onInviteResult (IAppRequestResult result) {
        Box_BusyIndicator.instance.Hide();
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error)) {

        } else {
            AnalyticsManager.instance.AddFacebookFriendsInvited();

            // The player's invite_count custom field gates the reward. Values 0 and 1 pay out; 2
            // or more only shows a limit toast. The counter is incremented below in both cases.
            int inviteCount = PR_Utility.ParseInt(GlobalVariables.Player.custom_data, "invite_count");
            if (inviteCount < 2) {
                numFriends = result.To.Count();
                Box_BusyIndicator.instance.Show();

                // Example: with BonusFacebookInvite 1000, 3 friends give 3000, raised to the 5000
                // floor. 200 friends give 200000, capped at 100000. Zero recipients still yield
                // 5000.
                PR_PlayerBase.AddCredits(Mathf.Clamp(MyConfigurationsManager.instance.BonusFacebookInvite * numFriends, 5000, 100000),
                   "facebook_invite", "facebook_invite", callbackUpdateCreditsFBInvite);
            } else {
                Box_Toast.instance.Show("ID_InviteLimitReached", true);
            }

            // The increment runs on every successful invite, including those past the limit.
            PR_PlayerBase.AddCustomDataField("invite_count", 1);
        }
    }

    int callbackUpdateCreditsFBShare (WWW www) {
        if (string.IsNullOrEmpty(www.error)) {
            Box_BusyIndicator.instance.Hide();

            int statusCode = -1;
            PR_Resource.LoadData(www.text, out statusCode);
            if (statusCode == 200) {
                Box_Message.instance.Show(this.gameObject, Localisation.instance.GetText("ID_Congratulations"), string.Format(Localisation.instance.GetText("ID_Reward_ShareFacebook"), MyConfigurationsManager.instance.BonusFacebookShare));
            } else {
                Box_Message.instance.Show(this.gameObject, "Error", www.text);
            }
        } else {
            Box_BusyIndicator.instance.Hide();
            Box_Message.instance.Show(this.gameObject, "ID_Error", "ID_ConnectionError", MessageBoxType.OK, 1, true); 
        }
        return (0);
    }

    /// <summary>
    /// Runs when the credit request from onInviteResult returns. A transport error shows a
    /// connection message. Otherwise the status code parsed from the body selects either a
    /// congratulation or the raw response text.
    /// </summary>
    int callbackUpdateCreditsFBInvite(WWW www) {
        if (string.IsNullOrEmpty(www.error)) {
            Box_BusyIndicator.instance.Hide();

            int statusCode = -1;
            PR_Resource.LoadData(www.text, out statusCode);
            if (statusCode == 200) {
                // Repeats the clamp from onInviteResult on numFriends, so the shown amount matches
                // the credited one as long as BonusFacebookInvite has not changed in between.
                int totalCredits = Mathf.Clamp(numFriends * MyConfigurationsManager.instance.BonusFacebookInvite, 5000, 100000);
                Box_Message.instance.Show(this.gameObject, Localisation.instance.GetText("ID_Congratulations"),
                    string.Format(Localisation.instance.GetText("ID_Reward_FriendsInvited"), numFriends, totalCredits));
            } else {
                Box_Message.instance.Show(this.gameObject, "Error", www.text);
            }
        } else {
            Box_BusyIndicator.instance.Hide();
            Box_Message.instance.Show(this.gameObject, "ID_Error", "ID_ConnectionError", MessageBoxType.OK, 1, true); 
        }
        return (0);
    }

    /// <summary>
    /// Both branches fire the user-refresh event with true. Only a 200 status also replaces
    /// PR_Profile.User with the parsed data as JSON.
    /// </summary>
    protected int callBackUpdateCredits (WWW www) {
        Box_BusyIndicator.instance.Hide();
        int statusCode = -1;
        Hashtable data = PR_Resource.LoadData(www.text, out statusCode);

        if (statusCode == 200) {
            PR_Profile.User = data.toJson();
            PR_Events.FireUserRefreshEvent(true);
        } else {
            PR_Events.FireUserRefreshEvent(true);
        }
        return(0);
    }
}
