/*
 * Authorises the stored account on startup and routes the player to the main or login menu.
 * Started requests authorisation after 0.1 seconds unless GlobalVariables.bAuthorised is already
 * set, in which case it builds the menu at once. callbackAuthorize reads the "code" field of the
 * JSON reply. Whatever the code, and on a transport error too, it ends by calling CheckMenu and
 * downloading the latest configurations. Hide fires the configurations-loaded event, and a
 * user-registered event received while the box is enabled rebuilds the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using AldaRex;
using DG.Tweening;
using UnityEngine;

public class Box_SSOLogin : HUDBox
{

    #region Static VARS
    private static Box_SSOLogin s_Instance;
    public static Box_SSOLogin instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Box_SSOLogin)) as Box_SSOLogin;
                if (s_Instance == null)
                {
                    Debug.Log("Could not locate an Box_SSOLogin object. \n You have to have exactly one Box_SSOLogin in the scene.");
                }
            }
            return s_Instance;
        }
    }
    void OnApplicationQuit()
    {
        s_Instance = null;
    }
    #endregion

    public FontSelector txtStatus;

    #region Default Functions
    protected override void Started()
    {
        base.Started();

        if (!GlobalVariables.bAuthorised)
        {
            StartCoroutine(Authorize(0.1f));
        }
        else
        {
            CheckMenu();
        }
    }

    public override void Hide()
    {
        base.Hide();
        // Fires on every hide, including the one scheduled two seconds after a successful
        // authorisation.
        PR_Events.FireConfigurationsLoaded(true);
    }

    protected override void OnScriptEnable()
    {
        base.OnScriptEnable();
        // Paired with the removal in OnScriptDisable, so the box reacts to registration only while
        // enabled.
        PR_Events.onUserRegistered += onUserRegistered;
    }

    protected override void OnScriptDisable()
    {
        base.OnScriptDisable();
        PR_Events.onUserRegistered -= onUserRegistered;
    }

    // Logged in from the login menu (Facebook): the main menu comes back.
    void onUserRegistered(bool val)
    {
        MainMenuManager.instance.DestroyBox();
        CreateMainMenu();
    }


    #endregion

    #region Coroutines

    public IEnumerator Authorize(float delay)
    {
        yield return new WaitForSeconds(delay);

        Debug.Log("Authorizing account");
        Box_BusyIndicator.instance.Show();

        PR_User.Authorize(callbackAuthorize);

    }
    #endregion

    public bool isAuthorised()
    {
        return GlobalVariables.bAuthorised;
    }

    #region Call Backs
    virtual protected int callbackAuthorize(WWW www)
    {
        Box_BusyIndicator.instance.Hide();
        if (string.IsNullOrEmpty(www.error))
        {
            // The decoded reply is cast to Hashtable, so it must be a JSON object with a "code"
            // field.
            int code = PR_Utility.ParseInt((Hashtable)MiniJSON.jsonDecode(www.text), "code");
            if (code == 200)
            {
                Debug.Log("Player authorized!");

                // The event fires before bAuthorised is set below, so its handlers still read
                // false.
                PR_Events.FireUserAuthorisedEvent(true);
                Show();


                // Shows the welcome briefly: the box fades out two seconds later, which also fires
                // the configurations-loaded event.
                Invoke("Hide", 2f);


                GlobalVariables.bAuthorised = true;
                // Without txtStatus assigned, the welcome text, the offline-cache sync and the
                // profile update are all skipped.
                if (txtStatus != null) {
                    txtStatus.SetText("Welcome " + PR_Player.Player.name, false, ELanguage.None, false);
                    GlobalVariables.bAuthorised = true;
                    PR_OfflineCacheManager.instance.SyncAllOfflineCaches();

                    if (PlayerInfoSetter.instance)
                        PlayerInfoSetter.instance.UpdateProfile();

                }
            }
            else if (code == 401 || code == 402) {
                // Codes 401 and 402 both drop the session: a logout only when PR_User.LoggedIn is
                // set, then cleared profile strings and a negative authorised event.
                if (PR_User.LoggedIn) {
                    PR_User.Logout(null);
                }
                PR_Profile.User = "";
                PR_Profile.Player = "";
                PR_Events.FireUserAuthorisedEvent(false);
            }
            else
            {
                string title = Localisation.instance.GetText("ID_Warning");
                string body = www.text;
                Box_Message.instance.Show(gameObject, title, body, MessageBoxType.OK, 5, false);
            }
            CheckMenu();
            MyConfigurationsManager.instance.DownloadLatestConfigurations(false);
        }
        else
        {
            CheckMenu();
            MyConfigurationsManager.instance.DownloadLatestConfigurations(false);
        }
        return 0;
    }
    #endregion
    /// <summary>
    /// Picks the menu from PR_User.LoggedIn, and does nothing when the scene has no
    /// MainMenuManager.
    /// </summary>
    void CheckMenu() {
        if (MainMenuManager.instance != null) {
            if (PR_User.LoggedIn) {
                MainMenuManager.instance.CreateMenu(MenuType.MainMenu);
            }
            else {
                MainMenuManager.instance.CreateMenu(MenuType.LoginMenu);
            }

        }
    }
    void ShowReconnectionBox()
    {
        Box_Message.instance.Show(gameObject, "ID_Warning", "ID_NoInternetConnection", MessageBoxType.OK_CANCEL, 4);
    }


    void CreateMainMenu() {
        if (MainMenuManager.instance != null) {
            MainMenuManager.instance.CreateMenu(MenuType.MainMenu);
        }
    }

    private IEnumerator SendAuthorisedEvent() {
        Box_BusyIndicator.instance.Show();
        PR_User.Logout(callbackLogout);
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Code 4 is the one ShowReconnectionBox passes, so OK on that box retries authorisation. Code
    /// 3 opens the login menu.
    /// </summary>
    void onMessageBoxOKClicked(int returnedCode) {
        if(returnedCode == 4) {// No internet reconnection
            StartCoroutine(Authorize(0.1f));
        }
        else if(returnedCode == 3) {
            MainMenuManager.instance.CreateMenu(MenuType.LoginMenu);
        }
    }

    void onMessageBoxCancelledClicked(int returnedCode)
    {
        // Quits only for code 5, the code passed with the unexpected-response message in
        // callbackAuthorize.
        if (returnedCode == 5)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Profile strings are cleared and the boxes hidden only when the request succeeds, but the
    /// negative authorised event fires in every case.
    /// </summary>
    int callbackLogout(WWW www) {
        Box_BusyIndicator.instance.Hide();
        if (string.IsNullOrEmpty(www.error))
        {
            int statusCode = -1;
            PR_Resource.LoadData(www.text, out statusCode);

            PR_Profile.User = "";
            PR_Profile.Player = "";

            Box_MoreProfile.instance.Hide();

            Hide();
        }

        Debug.Log("Creating login menu");

        PR_Events.FireUserAuthorisedEvent(false);
        return 0;
    }
}
