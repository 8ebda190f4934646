using UnityEngine;
using AldaRex;

public class SettingsMenu : Menu
{
    public UI_Button btnCheckForUpdates;
    public UI_Button btnUpdateConfig;
    public UI_Button btnRestoreTransactions;
    public UI_Button btnFacebook;
    public UI_Button btnTwitter;
    public UI_Button btnYoutube;
    public UI_Button btnCredits;
    public UI_Button btnRate;

    public UI_ToggleButton btnMyanmar;
    public UI_ToggleButton btnEnglish;
    public UI_ToggleButton btnMusic;
    public UI_ToggleButton btnSFX;

    public FontSelector txtVersion;

    protected override void Started()
    {
        base.Started();

        btnCheckForUpdates.AddEventListener(gameObject, "onCheckForUpdates");
        btnUpdateConfig.AddEventListener(gameObject, "onUpdateConfig");
        btnRestoreTransactions.AddEventListener(gameObject, "onRestoreTransactions");
        btnFacebook.AddEventListener(gameObject, "onFacebook");
        btnTwitter.AddEventListener(gameObject, "onTwitter");
        btnYoutube.AddEventListener(gameObject, "onYoutube");
        btnMyanmar.AddEventListener(gameObject, "onMyanmar");
        btnEnglish.AddEventListener(gameObject, "onEnglish");
        btnCredits.AddEventListener(gameObject, "onCredits");
        btnRate.AddEventListener(gameObject, "onRate");
        // The saved state is shown before the listeners are set, so that it is not taken for a
        // switch; both switching on and switching off call onMusic/onSFX.
        btnMusic.ToggleOnOff(!PlayerProfile.MuteMusic);
        btnSFX.ToggleOnOff(!PlayerProfile.MuteSFX);
        btnMusic.AddEventListener(gameObject, "onMusic", "onMusic");
        btnSFX.AddEventListener(gameObject, "onSFX", "onSFX");

#if !UNITY_EDITOR
        if(PR_NativeWrapper.NetworkCountryISO != "mm")
        {
            btnRestoreTransactions.SetInteractable(false);
        }
#endif

#if UNITY_ANDROID
        if(PlayerProfile.Language == "Myanmar")
        {
            btnMyanmar.ToggleOnOff(true);
        }
        else
        {
            btnEnglish.ToggleOnOff(true);
        }
#endif
    }

    public override void SetupMenu()
    {
        base.SetupMenu();

        txtVersion.SetText(string.Format(Localisation.instance.GetText("ID_Version"), PR_NativeWrapper.GetCurAppVersion()), false);
    }

    protected override void onBack()
    {
        DestroyMenu();
        MainMenuManager.instance.CreateBox(MenuType.MainMenu);
    }

    void onCredits()
    {
        DestroyMenu();
        MainMenuManager.instance.CreateBox(MenuType.CreditsMenu);
    }

    void onMusic()
    {
        PlayerProfile.MuteMusic = !PlayerProfile.MuteMusic;
        Messenger<bool>.Invoke("ChangeMusic", true);
    }

    void onSFX()
    {
        PlayerProfile.MuteSFX = !PlayerProfile.MuteSFX;
        Messenger<bool>.Invoke("ChangeSFX", true);
    }

    void onRestoreTransactions()
    {
    }

    void onCheckForUpdates()
    {
    }

    void onUpdateConfig()
    {
        MyConfigurationsManager.instance.DownloadLatestConfigurations();
    }

    void onFacebook()
    {
        Application.OpenURL(Config_Links.CompanyFBFanPage);
    }

    void onTwitter()
    {
        Application.OpenURL(Config_Links.CompanyTwitterPage);
    }

    void onYoutube()
    {
        Application.OpenURL(Config_Links.CompanyYoutubePage);
    }

    void onMyanmar()
    {
        Localisation.instance.ChangeLanguage(ELanguage.Myanmar);
    }

    void onEnglish()
    {
        Localisation.instance.ChangeLanguage(ELanguage.English);
    }

    void onRate()
    {
        Application.OpenURL(Config_Links.GetStoreLink());
    }

    void OnMessageBoxOKClicked(int returnedCode)
    {
    }
}
