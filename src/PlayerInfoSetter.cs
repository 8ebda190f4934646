/*
 * Fills a profile widget with the player's name, avatar and subscription status. It refreshes on
 * Start, on enable and whenever the player-refresh event fires. Logged-out users see fixed guest
 * text, and the avatar is left untouched.
 */
using UnityEngine;

using AldaRex;

public class PlayerInfoSetter : MonoBehaviour {
    private static PlayerInfoSetter s_Instance;
    public static PlayerInfoSetter instance{
		get {
			if (s_Instance == null){
				s_Instance = FindObjectOfType(typeof(PlayerInfoSetter)) as PlayerInfoSetter;
				if (s_Instance == null)
					Debug.Log("Could not locate an PlayerInfoSetter object. \n You have to have exactly one PlayerInfoSetter in the scene.");
			}
			return s_Instance;
		}
	}
	

	private void OnApplicationQuit () 
	{
		s_Instance = null;
	}

    public UI_Image imgIcon;
    public Sprite defaultAvater;
    public FontSelector txtName;
    public FontSelector txtVIP;

    void Start () {
        UpdateProfile ();
    }

    void OnEnable () {
        PR_Events.onPlayerRefresh += OnPlayerRefresh;
        UpdateProfile ();
    }

    void OnDisable () {
        PR_Events.onPlayerRefresh -= OnPlayerRefresh;
    }

    void OnPlayerRefresh (bool val) {
        UpdateProfile ();
    }

    public void UpdateProfile () {

        if (!PR_User.LoggedIn) {
            txtName.SetText ("GUEST");
            txtVIP.SetText ("-----");
            return;
        }
        txtName.SetText(GlobalVariables.Player.name);
        // The default sprite is set before the remote image load, so it stays visible unless the
        // download replaces it.
        imgIcon.AssignDefault(defaultAvater);
        imgIcon.LoadImage(MyUtility.ProfileIconURL(), false);

        // An expired membership stops here with the expired label and skips the remaining-time
        // count.
        if (GlobalVariables.User.HasEducationClubExpired()) {
            txtVIP.SetText ("ID_Expired", true);
            return;
        }

        bool bHoursLeft = false;
        int daysLeft = PR_User.GetSubscriptionDaysLeft(out bHoursLeft);
        // The bHoursLeft flag says whether the returned number is hours or days, and it selects
        // the matching text. For example, 5 with the flag set goes into ID_HoursLeft.
        if (bHoursLeft) txtVIP.SetText (string.Format (Localisation.instance.GetText ("ID_HoursLeft"), daysLeft), true);
        else txtVIP.SetText (string.Format (Localisation.instance.GetText ("ID_DaysLeft"), daysLeft), true);
    }
}
