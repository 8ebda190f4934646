using UnityEngine;
using System.Collections.Generic;

using AldaRex;

public class MainMenu : Menu
{
    public UI_Button btnReadings;
    public UI_Button btnPoems;
    public UI_Button btnMinigames;
    public UI_Button btnSettings;
    public UI_Button btnProfile;
    public UI_Button btnBuy;
    public UI_Button btnMoreGames;

    protected override void Started()
    {
        base.Started();

        btnReadings.AddEventListener(gameObject, "onReadings", "onSelectionChanged");
        btnPoems.AddEventListener(gameObject, "onPoems", "onSelectionChanged");
        btnMinigames.AddEventListener(gameObject, "onMinigames", "onSelectionChanged");
        btnSettings.AddEventListener(gameObject, "onSettings", "onSelectionChanged");
        btnProfile.AddEventListener(gameObject, "onProfile", "onSelectionChanged");
        btnMoreGames.AddEventListener(gameObject, "onMoreGames", "onSelectionChanged");
        btnBuy.AddEventListener(gameObject, "onBuy", "onSelectionChanged");
    }

    void Update()
    {
        if (!bActive)
            return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GlobalVariables.bShowingPopupBox || GlobalVariables.bShowingSecondaryPopupBox)
                return;

            Box_Message.instance.Show(this.gameObject, "ID_Warning", "ID_QuitMessage", MessageBoxType.OK_CANCEL, (int)eMessageBoxReturnCode.eMessageBoxReturnCode_QuitGame, true);
        }
    }

    protected override void OnScriptEnable()
    {
        AldaRex.PR_Events.onAppUpgraded += onAppUpgraded;
        AldaRex.PR_Events.onPlayerRefresh += onPlayerRefresh;
        AldaRex.PR_Events.OnAndroidPermissionCallback += OnAndroidPermissionCallback;
    }

    protected override void OnScriptDisable()
    {
        AldaRex.PR_Events.onAppUpgraded -= onAppUpgraded;
        AldaRex.PR_Events.onPlayerRefresh -= onPlayerRefresh;
        AldaRex.PR_Events.OnAndroidPermissionCallback -= OnAndroidPermissionCallback;
    }

    void onAppUpgraded(bool val)
    {
        if (val)
        {
            btnBuy.gameObject.SetActive(false);
        }
    }

    public override void SetupMenu()
    {
        base.SetupMenu();
        Invoke("CheckFullVersion", 1);

        GlobalVariables.lastMenu = MenuType.MainMenu;

        if (!GlobalVariables.bUpdatedChecked)
            AldaRex.PR_Application.GetApplicationInfo(callbackAppInfo);
    }

    private void CheckFullVersion()
    {
        if (PR_User.User.HasEducationClubExpired())
        {
            if (bActive & !GlobalVariables.bSkipFullVersion)
            {
                Box_FullVersion.instance.Show();
                GlobalVariables.bShowingFullVersionBox = true;
            }
            GlobalVariables.bSkipFullVersion = false;
        }
    }

    int callbackAppInfo(WWW www)
    {
        if (www.error == null)
        {
            GlobalVariables.bUpdatedChecked = true;
            int status_code = -1;
            PR_Application app = new PR_Application(AldaRex.PR_Resource.LoadJData(www.text, out status_code));

            double cur_bundle_version = AldaRex.PR_NativeWrapper.GetCurAppBundleVersion();
            double latest_bundle_version = app.bundle_code_ios;
#if UNITY_ANDROID
            latest_bundle_version = app.bundle_code_android;
#endif

            if (latest_bundle_version > cur_bundle_version)
            {                        
                Box_Download.instance.Show();
            }
            else
            {
                Debug.Log("You got the latest version of the application");
            }

        }
        else
        {
            if (!PR_Config.bReleaseVersion)
                Debug.Log(www.error);
        }
        return 0;
    }

    void onMessageBoxOKClicked(int returnedCode)
    {
        switch (returnedCode)
        {
            case (int)eMessageBoxReturnCode.eMessageBoxReturnCode_QuitGame:
                Debug.Log("Quitting application");
                Application.Quit();
                break;
        }
    }

    void onPlayerRefresh(bool val)
    {
        PlayerInfoSetter.instance.UpdateProfile();
    }

    private void OnAndroidPermissionCallback(List<AndroidPermissionRequestResult> requestResult)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append("Results for premission request:");
        bool needOpenSettings = false;

        foreach (var result in requestResult)
        {
            stringBuilder.Append("\nPermission: " + result.Permission);
            stringBuilder.Append(string.Format(", Result: {0} ({1})", result.Status.ToString(), result.RawStatus));
            stringBuilder.Append(", CanNotAskAgain: " + result.NeverAskAgain.ToString());
            if (result.NeverAskAgain)
                needOpenSettings = true;
        }

        Debug.Log(stringBuilder.ToString());

        if (needOpenSettings)
        {
            Box_Message.instance.Show(this.gameObject, "Warning!",
                                                "You denied the permission before. " +
                                                "Do you want to enable the permission from your app settings?",
                                                MessageBoxType.OK_CANCEL, (int)eMessageBoxReturnCode.eMessageBoxReturnCode_QuitGame, false);
        }

    }

    void onReadings()
    {
        GlobalVariables.lastMenu = MenuType.ReadingsSelectionMenu;
        CreateNextMenu(MenuType.ReadingsSelectionMenu);
        GlobalVariables.bShowingFullVersionBox = true;
    }

    void onPoems()
    {
        GlobalVariables.lastMenu = MenuType.PoemsSelectionMenu;
        CreateNextMenu(MenuType.PoemsSelectionMenu);
		GlobalVariables.bShowingFullVersionBox = true;
    }

    void onMinigames()
    {
        GlobalVariables.lastMenu = MenuType.MinigamesSelectionMenu;
        CreateNextMenu(MenuType.MinigamesSelectionMenu);
        GlobalVariables.bShowingFullVersionBox = true;
    }

    void onSettings()
    {
        CreateNextMenu(MenuType.SettingsMenu);
    }



    void onProfile()
    {
        if (PR_User.LoggedIn)
        {
            DestroyMenu();
            Box_MyProfile.instance.Show();
        }
        else
        {
            DestroyMenu();
            MainMenuManager.instance.CreateMenu(MenuType.LoginMenu);
        }
    }

    void onMoreGames()
    {
        DestroyMenu();
        Box_MoreGames.instance.Show();
    }

    void onBuy()
    {
        if (PR_User.LoggedIn)
            Box_PaymentProviders.instance.Show("UID001", AldaRex.PR_Config.instance.ChatPublicID);
        else
        {
            DestroyMenu();
            MainMenuManager.instance.CreateMenu(MenuType.LoginMenu);
        }
    }
    protected override void CreateNextMenu(MenuType type)
    {
        switch (type)
        {
            case MenuType.ReadingsSelectionMenu:
                GlobalVariables.gameType = GameType.Reading;
                break;
            case MenuType.PoemsSelectionMenu:
                GlobalVariables.gameType = GameType.Practice;
                break;
            case MenuType.MinigamesSelectionMenu:
                GlobalVariables.gameType = GameType.Minigames;
                break;
        }
        DestroyMenu();
        MainMenuManager.instance.CreateBox(type);
    }
}
