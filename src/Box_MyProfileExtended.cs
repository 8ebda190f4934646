/*
 * Shows the user's account page: personal details, four phone-number rows with verified badges,
 * app and device information, subscription time left, and buttons to log out or cancel the
 * Belverex subscription. Started links both buttons to their handlers by method name, and Show
 * refreshes the content each time the box opens. InitialiseData rebuilds every field from
 * GlobalVariables.User and GlobalVariables.Player. Each button opens a Box_Message tagged with a
 * return code (9 for logout, 2 for cancel), and onMessageBoxOKClicked uses that code to start the
 * matching request behind the busy indicator.
 */
using UnityEngine;
using AldaRex;

public class Box_MyProfileExtended : Box_MyProfile
{
	public UI_Button btnLogout;
	public UI_Button btnCancelBelverexSubscription;

	public FontSelector txtGender;
	public FontSelector txtVersion;
	public FontSelector txtBundleCode;
	public FontSelector txtDeviceID;
	public FontSelector txtBuildCode;
	public FontSelector txtLocation;
	public FontSelector txtEmail;
	public FontSelector txtFBID;
	public FontSelector txtVIP;

    public FontSelector txtPhNoOoredoo;
    public FontSelector txtPhNoBelverex;
    public FontSelector txtPhNoMPT;
    public FontSelector txtPhNoMyTel;

    public GameObject objOoredoo;
    public GameObject objBelverex;
    public GameObject objMPT;
    public GameObject objMyTel;

    public GameObject objVerifiedOoredoo;
    public GameObject objVerifiedBelverex;
    public GameObject objVerifiedMPT;
    public GameObject objVerifiedMyTel;

    private static Box_MyProfileExtended s_Instance;
    /// <summary>
    /// Lazy singleton: on first access it searches the scene with FindObjectOfType and caches the
    /// result. If none is found it logs and returns null, and the next access searches again.
    /// </summary>
    public static Box_MyProfileExtended instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType( typeof(Box_MyProfileExtended) ) as Box_MyProfileExtended;
                if(s_Instance == null)
                {
                    Debug.Log( "Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene." );
                }
            }
            
            return s_Instance;
        }
    }
    
    /// <summary>
    /// Drops the cached reference, so the next read of instance searches the scene again.
    /// </summary>
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

	protected override void Started()
	{
		base.Started();

		// Listeners are bound by method-name string, so renaming onLogout or
		// onCancelBelverexSubscription stops these buttons without a compile error.
		btnLogout.AddEventListener(gameObject, "onLogout");
		btnCancelBelverexSubscription.AddEventListener(gameObject, "onCancelBelverexSubscription");
	}

	public override void Show()
	{
		base.Show();

		onRefresh();
	}

    protected override void InitialiseData()
    {
		base.InitialiseData();

		// With no user or player loaded, only the base initialisation runs and the rows below keep
		// whatever they showed before.
		if(GlobalVariables.User == null || GlobalVariables.Player == null)
		{
			return;
		}

        // Every row and badge is hidden first and re-enabled below only when its data is present,
        // so a repeat refresh never leaves a row from an earlier user state visible.
        objOoredoo.gameObject.SetActive(false);
        objBelverex.gameObject.SetActive(false);
        objMPT.gameObject.SetActive(false);
        objMyTel.gameObject.SetActive(false);

        objVerifiedOoredoo.gameObject.SetActive(false);
        objVerifiedBelverex.gameObject.SetActive(false);
        objVerifiedMPT.gameObject.SetActive(false);
        objVerifiedMyTel.gameObject.SetActive(false);


        string ph_ooredoo = GlobalVariables.User.ph_ooredoo;
        string ph_belverex = GlobalVariables.User.ph_belverex;
        string ph_mpt = GlobalVariables.User.ph_mpt;
        string ph_mytel = GlobalVariables.User.ph_mytel;

        bool bOoredooVerified = GlobalVariables.User.ph_ooredoo_verified;
        bool bBelverexVerified = GlobalVariables.User.ph_belverex_verified;
        bool bMptVerified = GlobalVariables.User.ph_mpt_verified;
        bool bMyTelVerified = GlobalVariables.User.ph_mytel_verified;

        // A null or empty number keeps its row hidden and writes placeholder text into its field.
        // Any other value shows the row with the number. The other three numbers follow the same
        // pattern.
        if (string.IsNullOrEmpty(ph_ooredoo))
        {
            txtPhNoOoredoo.SetText("----------------", false);
        }
        else
        {
            objOoredoo.gameObject.SetActive(true);

            txtPhNoOoredoo.SetText(ph_ooredoo, false);
        }

        if (string.IsNullOrEmpty(ph_belverex))
        {
            txtPhNoBelverex.SetText("----------------", false);
        }
        else
        {
            objBelverex.gameObject.SetActive(true);

            txtPhNoBelverex.SetText(ph_belverex, false);
        }

        if (string.IsNullOrEmpty(ph_mpt))
        {
            txtPhNoMPT.SetText("----------------", false);
        }
        else
        {
            objMPT.gameObject.SetActive(true);

            txtPhNoMPT.SetText(ph_mpt, false);
        }

        if(string.IsNullOrEmpty(ph_mytel))
        {
            txtPhNoMyTel.SetText("----------------", false);
        }
        else
        {
            objMyTel.gameObject.SetActive(true);

            txtPhNoMyTel.SetText(ph_mytel, false);
        }

        // Badges follow only the verified flags, set independently of whether the matching number
        // row is shown.
        if (bOoredooVerified)
        {
            objVerifiedOoredoo.gameObject.SetActive(true);
        }

        if (bBelverexVerified)
        {
            objVerifiedBelverex.gameObject.SetActive(true);
        }

        if (bMptVerified)
        {
            objVerifiedMPT.gameObject.SetActive(true);
        }

        if (bMptVerified)
        {
            objVerifiedMPT.gameObject.SetActive(true);
        }

        if (bMyTelVerified)
        {
            objVerifiedMyTel.gameObject.SetActive(true);
        }


		// Version, bundle code, device ID, build code and location come from PR_NativeWrapper and
		// PR_Config, not from the user record.
		txtVersion.SetText(PR_NativeWrapper.GetCurAppVersion(), false, ELanguage.English);
		txtBundleCode.SetText(PR_NativeWrapper.GetCurAppBundleVersion().ToString(), false, ELanguage.English);

        string deviceID = PR_NativeWrapper.DeviceID;

		txtDeviceID.SetText(deviceID, false, ELanguage.English);
		txtBuildCode.SetText(PR_Config.instance.curBundleVersion.ToString(), false, ELanguage.English);
		txtLocation.SetText(PR_NativeWrapper.NetworkCountryISO, false, ELanguage.English);

		// An expired club shows the ID_Expired key. Otherwise GetSubscriptionDaysLeft returns a
		// count and sets bHoursLeft. The count is formatted into the ID_HoursLeft template when
		// the flag is set and into ID_DaysLeft when it is not, so 5 with the flag unset fills
		// ID_DaysLeft with 5.
		if(GlobalVariables.User.HasEducationClubExpired())
		{
			txtVIP.SetText("ID_Expired");
		}
		else
		{
            bool bHoursLeft = false;
            int daysLeft = PR_User.GetSubscriptionDaysLeft(out bHoursLeft);

            if (bHoursLeft)
            {
                txtVIP.SetText(string.Format(Localisation.instance.GetText("ID_HoursLeft"), daysLeft));
            }
            else
            {
                txtVIP.SetText(string.Format(Localisation.instance.GetText("ID_DaysLeft"), daysLeft));
            }
		}

		// The cancel button is visible only while HasActiveBelverexSubscription returns true.
		if(GlobalVariables.User.HasActiveBelverexSubscription())
		{
			btnCancelBelverexSubscription.gameObject.SetActive(true);
		}
		else
		{
			btnCancelBelverexSubscription.gameObject.SetActive(false);
		}
			
		txtEmail.SetText(GlobalVariables.User.email, false, ELanguage.None);
		txtFBID.SetText(GlobalVariables.Player.fb_id, false, ELanguage.None);
		txtGender.SetText(GlobalVariables.User.gender, false, ELanguage.None);
    }

    private void onLogout()
    {
        // Return code 9 selects the logout branch in onMessageBoxOKClicked.
        Box_Message.instance.Show(gameObject, "ID_Warning", "ID_LogoutMessage", MessageBoxType.OK_CANCEL, 9, true);
    }

	private void onCancelBelverexSubscription()
	{
		// Return code 2 selects the unsubscribe branch in onMessageBoxOKClicked.
		Box_Message.instance.Show(gameObject, "ID_Warning", "ID_SubscriptionCancelMessage", MessageBoxType.OK_CANCEL, 2, true);
	}

	/// <summary>
	/// Receives the code that was passed to Box_Message.Show. Codes other than 2 and 9 do nothing.
	/// Both branches show the busy indicator, which their callbacks hide again.
	/// </summary>
	private void onMessageBoxOKClicked(int returnedCode)
	{
		switch(returnedCode)
		{
			case 2:
			{
                Box_BusyIndicator.instance.Show();
                PR_BelverexPayment.SubscribeFromWebsite("education_club", GlobalVariables.User.ph_belverex, 1500, "unsubscribe", callbackUserInfo);
				break;
			}

            case 9:
            {
                Box_BusyIndicator.instance.Show();
                PR_User.Logout(callbackLogout);
                break;
            }
		}
	}

    /// <summary>
    /// Always performs the local logout, whatever the outcome: hides this box, replaces the current
    /// box with the login menu, resets bUpdatedChecked, clears saved profile data and logs out of
    /// Facebook. A connection error or a non-200 response code only adds a message box. Returns 0.
    /// </summary>
    int callbackLogout(WWW www)
    {
        Box_BusyIndicator.instance.Hide();

        if (string.IsNullOrEmpty(www.error))
        {
            int responseCode = -1;

            // Only the response code from LoadJData is used. For any code other than 200, the raw
            // response text is shown as the error message.
            PR_Resource.LoadJData(www.text, out responseCode);

            if (responseCode != 200)
            {
                Box_Message.instance.Show(gameObject, "Error", www.text, MessageBoxType.OK, 0, false);
            }
        }
        else
        {
            Box_Message.instance.Show(gameObject, "ID_Error", "ID_ConnectionError", MessageBoxType.OK, 1, true);
        }

        Debug.Log("Logged out from local aldarex social sdk");

        Hide();
        MainMenuManager.instance.DestroyBox();
        MainMenuManager.instance.CreateMenu(MenuType.LoginMenu);

        GlobalVariables.bUpdatedChecked = false;
        PlayerProfile.ClearSavedData();

        AldaRex.AldaRex.LogoutFromFacebook();

        return 0;
    }

	/// <summary>
	/// Hides the busy indicator and re-runs InitialiseData, so the phone rows, subscription text
	/// and cancel button are rebuilt from the current user record.
	/// </summary>
	protected int callbackUnsubscribe(WWW www)
	{
		Box_BusyIndicator.instance.Hide();

		InitialiseData();

		return 0;
	}
}
