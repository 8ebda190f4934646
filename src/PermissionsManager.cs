/*
 * Checks Android runtime permissions through PR_NativeWrapper and asks for the missing ones.
 * CheckForPermissions gathers each permission whose status says it can still be requested and
 * sends them all in one batch. The Can* methods do the same for one feature and return true only
 * when everything is already granted. When a permission can no longer be requested, they open the
 * app settings instead. Request results arrive through PR_Events while the component is enabled,
 * and a never-ask-again result shows a message box whose code 7 leads back to the settings on OK.
 */
using AldaRex;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class PermissionsManager : MonoBehaviour
{
    // Singleton
    private static PermissionsManager   s_Instance  = null;
    public static PermissionsManager    instance
    {
        // Looks the component up lazily and caches it. With none in the scene it logs and returns
        // null, and the search runs again on the next access because nothing was cached.
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(PermissionsManager)) as PermissionsManager;
                if (s_Instance == null)
                    Debug.Log("Could not locate an PermissionsManager object. \n You have to have exactly one PermissionsManager in the scene.");
            }

            return s_Instance;
        }
    }
    // Clean up singleton
    void OnApplicationQuit()
    {
        // Dropping the cached reference means any later access searches the scene again rather
        // than returning the object torn down at quit.
        s_Instance = null;
    }
    //------------------------------------------------------------------------
    // Check permissions by requesting status and call permission system.
    //------------------------------------------------------------------------
    public void CheckForPermissions()
    {
        // On every other platform nothing is checked or requested.
        if (Application.platform != RuntimePlatform.Android)
            return;

        // Permissions are gathered here so that a single RequestPermissions call covers all of
        // them. The set checked after READ_PHONE_STATE depends on whether the network country code
        // equals "mm".
        List<string> permissionRequests = new List<string>();

        // First check READ_PHONE_STATE and request it if it is not granted
        AndroidPermissions.StatusResponse response = PR_NativeWrapper.GetPermissionStatus("android.permission.READ_PHONE_STATE");
        if (response != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
        {
            Debug.Log("Requesting a new permission request since it's not granted yet : READ_PHONE_STATE");
            // Only a requestable status is queued; any other status that is not granted is just
            // logged, and unlike the Can* methods this method never opens the settings.
            if (response == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
                permissionRequests.Add("android.permission.READ_PHONE_STATE");
        }
        // Get SMS and call permissions only on Myanmar network operators
        if (PR_NativeWrapper.NetworkCountryISO != "mm")
        {
            // Launch In-App Billing by default permission
            response = PR_NativeWrapper.GetPermissionStatus("com.android.vending.BILLING");
            if (response != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
            {
                Debug.Log("Requesting a new permission request since it's not granted yet : BILLING");
                if (response == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
                    permissionRequests.Add("android.permission.READ_SMS");
            }
        }
        else
        {
            // Launch Billing on To get an SMS
            response = PR_NativeWrapper.GetPermissionStatus("android.permission.RECEIVE_SMS");
            if (response != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
            {
                Debug.Log("Requesting a new permission request since it's not granted yet : RECEIVE_SMS");
                if (response == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
                    permissionRequests.Add("android.permission.RECEIVE_SMS");
            }
            // Launch Billing on To get an SMS
            response = PR_NativeWrapper.GetPermissionStatus("android.permission.CALL_PHONE");
            if (response != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
            {
                Debug.Log("Requesting a new permission request since it's not granted yet : RECEIVE_SMS");
                if (response == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
                    permissionRequests.Add("android.permission.CALL_PHONE");
            }
        }
        // Launch request for mission request
        if (permissionRequests.Count > 0)
            PR_NativeWrapper.RequestPermissions(permissionRequests.ToArray());
    }
    //------------------------------------------------------------------------
    // Check if we can read phone status
    //------------------------------------------------------------------------
    public bool CanReadPhoneState()
    {
        List<string> permissionRequests = new List<string>();
        // The list holds at most this one permission, so the method ends in one of three ways:
        // true when granted, a request when requestable, or the settings screen otherwise.
        AndroidPermissions.StatusResponse response = PR_NativeWrapper.GetPermissionStatus("android.permission.READ_PHONE_STATE");
        if (response != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
        {
            // A status that is neither granted nor requestable opens app settings instead of
            // queuing a request, and the phone state stays unreadable.
            if (response == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
                permissionRequests.Add("android.permission.READ_PHONE_STATE");
            else
            {
                PR_NativeWrapper.GotoAppSettings();
                return false;
            }
        }
        // Launch request for mission request
        if (permissionRequests.Count > 0)
        {
            PR_NativeWrapper.RequestPermissions(permissionRequests.ToArray());
            // False even though a request was sent, because the answer comes back later through
            // OnAndroidPermissionCallback; a caller sees true only on a check made after the
            // permission is granted.
            return false;
        }
        return true;
    }
    //------------------------------------------------------------------------
    // Check if we can read SMS
    //------------------------------------------------------------------------
    public bool CanReadSMS()
    {
        List<string> permissionRequests = new List<string>();
        // Records a permission that can no longer be requested. It is acted on only after both
        // permissions are checked, so one request call can carry every requestable one.
        bool needGoToSetting = false;
        AndroidPermissions.StatusResponse response = PR_NativeWrapper.GetPermissionStatus("android.permission.RECEIVE_SMS");
        if (response != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
        {
            if (response == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
                permissionRequests.Add("android.permission.RECEIVE_SMS");
            else
                needGoToSetting = true;
        }
        // CALL_PHONE is checked here too, so true from this method means both receiving SMS and
        // calling are granted.
        response = PR_NativeWrapper.GetPermissionStatus("android.permission.CALL_PHONE");
        if (response != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
        {
            if (response == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
                permissionRequests.Add("android.permission.CALL_PHONE");
            else
                needGoToSetting = true;
        }
        // Launch request for mission request
        if (permissionRequests.Count > 0)
        {
            PR_NativeWrapper.RequestPermissions(permissionRequests.ToArray());
            // One permission requestable and the other not: the dialog and the settings both open.
            if (needGoToSetting)
                PR_NativeWrapper.GotoAppSettings();
            return false;
        }
        // Nothing to request and one still denied: only the settings can grant it.
        if (needGoToSetting)
        {
            PR_NativeWrapper.GotoAppSettings();
            return false;
        }
        // Reached only when both statuses are granted, since every other path returns false.
        return true;
    }
    //------------------------------------------------------------------------
    // Check if we can call phone
    //------------------------------------------------------------------------
    public bool CanCallPhone()
    {
        // Same steps as CanReadSMS for CALL_PHONE alone. The result is true when granted;
        // otherwise it is false after either sending a request or opening the settings.
        List<string> permissionRequests = new List<string>();
        bool needGoToSetting = false;
        AndroidPermissions.StatusResponse response = PR_NativeWrapper.GetPermissionStatus("android.permission.CALL_PHONE");
        if (response != AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_GRANTED)
        {
            if (response == AndroidPermissions.StatusResponse.PERMISSION_RESPONSE_CAN_REQUEST)
                permissionRequests.Add("android.permission.CALL_PHONE");
            else
                needGoToSetting = true;
        }
        // Launch request for mission request
        if (permissionRequests.Count > 0)
        {
            PR_NativeWrapper.RequestPermissions(permissionRequests.ToArray());
            if (needGoToSetting)
                PR_NativeWrapper.GotoAppSettings();
            return false;
        }
        if (needGoToSetting)
        {
            PR_NativeWrapper.GotoAppSettings();
            return false;
        }
        return true;
    }
    //------------------------------------------------------------------------
    // Register permission request callback
    //------------------------------------------------------------------------
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so results are handled only while this component
        // is enabled and the handler is not subscribed twice across enable cycles.
        PR_Events.OnAndroidPermissionCallback   += OnAndroidPermissionCallback;
    }
    //------------------------------------------------------------------------
    // Unregister permission request callback
    //------------------------------------------------------------------------
    void OnDisable()
    {
        PR_Events.OnAndroidPermissionCallback   -= OnAndroidPermissionCallback;       
    }
    //------------------------------------------------------------------------
    // Receive permission result and debug it in console.
    // Handle the "Never ask again" event
    //------------------------------------------------------------------------
    void OnAndroidPermissionCallback(List<AndroidPermissionRequestResult> requestResult)
    {
        // Builds one log entry that lists, for each result, the permission, its status with the
        // raw value, and the never-ask-again flag.
        StringBuilder   sbuilder        = new StringBuilder();
        sbuilder.Append("Results for premission request:");
        bool            needGoToSetting = false;

        foreach (AndroidPermissionRequestResult result in requestResult)
        {
            sbuilder.Append("\nPermission: " + result.Permission);
            sbuilder.Append(string.Format(", Result: {0} ({1})", result.Status.ToString(), result.RawStatus));                
            sbuilder.Append(", CanNotAskAgain: " + result.NeverAskAgain.ToString());
            // A single never-ask-again result among many is enough; the flag is only read after
            // the loop, so the warning is shown at most once per callback.
            if (result.NeverAskAgain)
                needGoToSetting = true;
        }
        Debug.Log(sbuilder.ToString());
        // The box is shown with this object and code 7; onMessageBoxOKClicked checks for that same
        // code before opening the settings.
        if (needGoToSetting)
            Box_Message.instance.Show(this.gameObject, "ID_Warning!", "ID_NeedSMSPermission", MessageBoxType.OK_CANCEL, 7, true);
    }
    //------------------------------------------------------------------------
    // Message box click
    //------------------------------------------------------------------------
    void onMessageBoxOKClicked(int returnedCode)
    {
        // Only the code 7 passed when the box is shown in OnAndroidPermissionCallback opens the
        // settings. Any other code does nothing.
        if (returnedCode == 7)
            PR_NativeWrapper.GotoAppSettings();
    }
}
