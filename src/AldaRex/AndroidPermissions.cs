using UnityEngine;

namespace AldaRex
{
  /// <summary>
  /// class that contains strings defining android native functionality
  /// </summary>
  public class AndroidPermissions
  {
    /// <summary>
    /// class containing constant strings that define each android native permission
    /// </summary>
    public class Permissions
    {
      public const string GET_ACCOUNTS = "android.permission.GET_ACCOUNTS";
      public const string READ_EXTERNAL_STORAGE = "android.permission.READ_EXTERNAL_STORAGE";
      public const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
      public const string READ_CONTACTS = "android.permission.READ_CONTACTS";
      public const string ACCESS_COARSE_LOCATION = "android.permission.ACCESS_COARSE_LOCATION";
      public const string ACCESS_FINE_LOCATION = "android.permission.ACCESS_FINE_LOCATION";
      public const string ACCESS_NETWORK_STATE = "android.permission.ACCESS_NETWORK_STATE";
      public const string ACCESS_WIFI_STATE = "android.permission.ACCESS_WIFI_STATE";
      public const string CAMERA = "android.permission.CAMERA";
      public const string BILLING = "com.android.vending.BILLING";
      public const string GET_TASKS = "android.permission.GET_TASKS";
      public const string INTERNET = "android.permission.INTERNET";
      public const string READ_PHONE_STATE = "android.permission.READ_PHONE_STATE";
      public const string CALL_PHONE = "android.permission.CALL_PHONE";
      public const string SEND_SMS = "android.permission.SEND_SMS";
      public const string READ_SMS = "android.permission.READ_SMS";
      public const string RECEIVE_SMS = "android.permission.RECEIVE_SMS";
    }

    /// <summary>
    /// class containing constant strings that define logical groups of permissions
    /// </summary>
    public class PermissionGroups
    {
      public const string CALENDAR = "android.permission-group.CALENDAR";
      public const string CAMERA = "android.permission-group.CAMERA";
      public const string CONTACTS = "android.permission-group.CONTACTS";
      public const string LOCATION = "android.permission-group.LOCATION";
      public const string MICROPHONE = "android.permission-group.MICROPHONE";
      public const string PHONE = "android.permission-group.PHONE";
      public const string SENSORS = "android.permission-group.SENSORS";
      public const string SMS = "android.permission-group.SMS";
      public const string STORAGE = "android.permission-group.STORAGE";
    }

    public enum NativeAndroidPermissionStatus
    {
      PERMISSION_GRANTED = 0,
      PERMISSION_DENIED = -1
    }
    /// <summary>
    /// enum containing the values that can be returned from the native android api.
    /// Use GetPermissionStatus & CheckSelfPermissions to check status and ShouldShowRequestPermissionRationale
    /// to determine whether or not to use RequestPermission api
    /// </summary>
    public enum StatusResponse
    {
      PLATFORM_NOT_SUPPORTED = -1,
      PERMISSION_RESPONSE_GRANTED = 0,
      PERMISSION_RESPONSE_PROVIDE_RATIONALE = 1,
      PERMISSION_RESPONSE_CAN_REQUEST = 2,
    }
  }
}
