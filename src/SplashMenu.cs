/*
 * Runs the startup scene. Awake caps the frame rate at 60 and initialises the native wrapper.
 * Start checks phone permissions, applies orientation and quality settings, and clears saved data
 * when LifeStartTime is empty. It then loads the "Menu" scene two seconds later through Invoke.
 */
using UnityEngine;
using AldaRex;

public class SplashMenu : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;

        PR_NativeWrapper.Initialise("grade_01_myanmar", "Grade 01 Myanmar");
    }

    // Use this for initialization
    void Start ()
    {
        AndroidPermissions.StatusResponse statusResponse = (AndroidPermissions.StatusResponse)PR_NativeWrapper.GetPermissionStatus("android.permission.READ_PHONE_STATE");

        // CALL_PHONE is checked only after READ_PHONE_STATE is already granted, so each launch
        // makes at most one permission request. A status other than granted or CAN_REQUEST skips
        // the prompt entirely.
        if(statusResponse != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
        {
            Debug.Log("Requesting a new permission request since it's not granted yet : READ_PHONE_STATE");

            if(statusResponse == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
            {
                PR_NativeWrapper.RequestPermission("android.permission.READ_PHONE_STATE");
            }
        }
        else
        {
            Debug.Log("READ_PHONE_STATE permission already granted!");

            statusResponse = (AndroidPermissions.StatusResponse)PR_NativeWrapper.GetPermissionStatus("android.permission.CALL_PHONE");

            if(statusResponse != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
            {
                Debug.Log("Requesting a new permission request since it's not granted yet : CALL_PHONE");

                if(statusResponse == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
                {
                    PR_NativeWrapper.RequestPermission("android.permission.CALL_PHONE");
                }
            }
            else
            {
                Debug.Log("CALL_PHONE permission already granted!");
            }
        }

        CheckQualitySettings();

        // When LifeStartTime is empty, both the saved profile and the analytics data are cleared
        // before the menu loads.
        if (PlayerProfile.LifeStartTime == "")
        {
            PlayerProfile.ClearSavedData();
            Analytics.ClearAnalyticsData();
        }

        Invoke("LoadMenu", 2);
    }

    void CheckQualitySettings()
    {
        // Screen.currentResolution is read after the orientation is set. Passing true to
        // SetQualityLevel also applies expensive changes, such as anti-aliasing.
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        GlobalVariables.ScreenWidth = Screen.currentResolution.width;
        GlobalVariables.ScreenHeight = Screen.currentResolution.height;

        int current = Utility.OptimizeQualitySetting();
        QualitySettings.SetQualityLevel(current, true);
    }

    void LoadMenu()
    {
        Application.LoadLevel("Menu");
    }
}
