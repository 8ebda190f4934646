/*
 * Calls into an Android Java plugin and Android framework classes through Unity's AndroidJavaClass
 * and AndroidJavaObject. Initialise must run first on Android, because it stores the plugin
 * singleton in _androidPlugin, which the helpers and the version lookups use for their plugin
 * calls. Most public members forward to the private CallJavaMethod* helpers, which skip the Java
 * call when not on Android and return a fixed default (false, 0, 1.0, "1.0" or a caller-given
 * string). Share builds and launches a send intent itself from the Unity activity.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Linq;


namespace AldaRex
{
  public class PR_NativeWrapper
  {
    /// <summary>
    /// These keep the values last passed to Initialise on Android; on other platforms they stay
    /// empty.
    /// </summary>
    public static string gcmProjectID = "";
    public static string appTitle = "";
    /// <summary>
    /// Assigned only inside Initialise's Android branch, so it remains null on other platforms and
    /// before Initialise runs.
    /// </summary>
    private static AndroidJavaObject _androidPlugin;
    private static AndroidJavaObject activity;

    public static void Initialise(string myGCMProjectID, string myAppTitle)
    {
      // Off Android nothing is stored, which is why the later helpers check the platform before
      // touching _androidPlugin.
      if (Application.platform == RuntimePlatform.Android)
      {
        // The using block disposes only the class handle; the instance it returned stays
        // referenced by _androidPlugin.
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.NorlaTor.AldaRex.AldaRex"))
        {
          _androidPlugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
        }

        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
          activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }

        if (_androidPlugin != null)
          Debug.Log("Successfully get the instance of AldaRex Android API");

        gcmProjectID = myGCMProjectID;
        appTitle = myAppTitle;

        Debug.Log("Initialised aldarex plugins");
        // Forwards the stored project ID and title to the plugin's own initialiser after the
        // static fields are set.
        _androidPlugin.Call("Initialise", gcmProjectID, appTitle);
      }
    }

    public static string ReturnString()
    {
      // These test calls have no platform check. ReturnString and ReturnInt call static Java
      // methods, while the two instance variants below construct a new Java object on each call
      // and dispose it afterwards.
      using (AndroidJavaClass testPlugins = new AndroidJavaClass("com.NorlaTor.SoldeRixSocial.TestPlugins"))
        return testPlugins.CallStatic<string>("ReturnString");
    }

    public static int ReturnInt()
    {
      using (AndroidJavaClass testPlugins = new AndroidJavaClass("com.NorlaTor.SoldeRixSocial.TestPlugins"))
        return testPlugins.CallStatic<int>("ReturnInt");
    }

    public static string ReturnInstanceString()
    {
      using (AndroidJavaObject testPlugins = new AndroidJavaObject("com.NorlaTor.SoldeRixSocial.TestPlugins"))
        return testPlugins.Call<string>("ReturnInstanceString");
    }

    public static int ReturnInstanceInt()
    {
      using (AndroidJavaObject testPlugins = new AndroidJavaObject("com.NorlaTor.SoldeRixSocial.TestPlugins"))
        return testPlugins.Call<int>("ReturnInstanceInt");
    }


    public static void InitialiseCODAPayment(string apiKey, string environment, string country, string currency, short countryCode, short currencyCode)
    {

      // No platform check is needed here: off Android _androidPlugin is never assigned, so this
      // branch logs and returns. On Android it also stops calls made before Initialise.
      if (_androidPlugin == null)
      {
        Debug.Log("Need to initialise main plugins first before initialising payment");
        return;
      }

      Debug.Log("Initialising CODA payment!");
      _androidPlugin.Call("InitialiseCODAPayment", apiKey, environment, country, currency, countryCode, currencyCode);
    }

    public static void ShowDashboard(string key, string value)
    {
      // Passes key and value as two separate string arguments to the plugin method.
      CallJavaMethod("ShowDashboard", key, value);
    }

    /// <summary>
    /// Builds an ACTION_SEND intent with the MIME type, subject and body, and attaches either one
    /// URL stream or a list of file streams. It then starts the intent from the Unity activity,
    /// optionally through a chooser titled chooserText.
    /// </summary>
    public static void Share(string body, string subject, string url, string[] filePaths, string mimeType, bool chooser, string chooserText)
    {
      using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"))
      using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent"))
      {
        // Each setter returns the intent as a new Java reference; the empty using block releases
        // that reference while intentObject keeps the intent.
        using (intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"))) { }
        using (intentObject.Call<AndroidJavaObject>("setType", mimeType)) { }
        using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject)) { }
        using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body)) { }
        // A non-empty url wins and filePaths is then ignored; with neither, the intent carries
        // only text.
        if (!string.IsNullOrEmpty(url))
        {
          using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
          using (AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", url))
          using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject)) { }
        }
        else if (filePaths != null)
        {
          using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
          using (AndroidJavaObject fileList = new AndroidJavaObject("java.util.ArrayList"))
          {
            for (int i = 0; i < filePaths.Length; i++)
            {
              using (AndroidJavaObject fileObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + filePaths[i]))
              {
                // ArrayList.add returns a boolean, hence Call<bool>.
                fileList.Call<bool>("add", fileObject);
              }
            }
            using (intentObject.Call<AndroidJavaObject>("putParcelableArrayListExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), fileList)) { }
          }
        }
        using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
        {
          if (chooser)
          {
            // createChooser wraps the intent so the system shows an app picker titled chooserText
            // instead of going straight to a handler.
            using (AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, chooserText))
              currentActivity.Call("startActivity", jChooser);
          }
          else
          {
            currentActivity.Call("startActivity", intentObject);
          }
        }
      }
    }

    public static void PayWithCODA(string orderId, string itemCode, string itemName, double price)
    {
      // The price travels to Java as a double alongside the three string fields.
      CallJavaMethod("PayWithCODA", orderId, itemCode, itemName, price);
    }

    public static bool IsDeviceRooted()
    {
      // Off Android this reports false.
      return CallJavaMethodBoolean("isDeviceRooted");
    }

    public static bool IsAppInstalled(string bundleID)
    {
      return CallJavaMethodBooleanWithParams("IsAppInstalled", bundleID);

    }

    public static void LaunchApplication(string bundleID)
    {
      CallJavaMethod("LaunchApplication", bundleID);
    }

    public static string GetCurAppVersion()
    {
      // Outside Android the version comes from PR_Config; on Android the plugin is asked for the
      // version of the package named by BundleID.
      if (Application.platform != RuntimePlatform.Android)
        return PR_Config.instance.curVersion;
      else
      {
        string bundleID = BundleID;
        return _androidPlugin.Call<string>("GetCurAppVersion", bundleID);
      }
    }

    public static double GetCurAppBundleVersion()
    {
      if (Application.platform != RuntimePlatform.Android)
        return PR_Config.instance.curBundleVersion;
      else
      {
        string bundleID = BundleID;
        // The plugin's version code is returned as a double; off Android the configured bundle
        // version is used instead.
        return _androidPlugin.Call<double>("GetCurAppVersionCode", bundleID);
      }
    }

    public static string GetLaunchedURL()
    {
      return CallJavaMethodString("GetLaunchedURL");
    }

    public static string GetPhoneNum()
    {
      return CallJavaMethodString("GetPhoneNum");
    }

    public static string GetDeviceID()
    {
      return CallJavaMethodString("GetDeviceID");
    }

    public static string GetIMEI()
    {
      return CallJavaMethodString("GetIMEI");
    }

    public static string GetSimSerial()
    {
      return CallJavaMethodString("GetSimSerial");
    }

    public static string GetNetworkCountryISO()
    {
      // locale is not sent to Java. CallJavaMethodString uses its second argument only as the
      // result off Android or when the plugin returns an empty string.
      return CallJavaMethodString("GetNetworkCountryISO", PR_Config.instance.locale);
    }

    public static string GetSimCountryISO()
    {
      return CallJavaMethodString("GetSimCountryISO", PR_Config.instance.locale);
    }

    public static string GetSoftwareVersion()
    {
      return CallJavaMethodString("GetSoftwareVersion");
    }

    public static string GetPhoneType()
    {
      return CallJavaMethodString("GetPhoneType");
    }

    /// <summary>
    /// Gets the phone number for a device.
    /// </summary>
    public static string PhoneNum
    {
      get
      {
        return CallJavaMethodString("GetPhoneNum");
      }
    }

    /// <summary>
    /// Gets the device ID for a device.
    /// </summary>
    public static string DeviceID
    {
      get
      {
        // Off Android, or when the plugin gives an empty string, the configured simulated device
        // ID is returned, so editor runs still get an ID.
        return CallJavaMethodString("GetDeviceID", PR_Config.instance.simulatedDeviceID);
      }
    }

    /// <summary>
    /// Gets the IMEI for a device.
    /// </summary>
    public static string IMEI
    {
      get
      {
        return CallJavaMethodString("GetIMEI");
      }
    }

    /// <summary>
    /// Gets the sim serial for a device.
    /// </summary>
    public static string SimSerial
    {
      get
      {
        return CallJavaMethodString("GetSimSerial");
      }
    }

    /// <summary>
    /// Gets the bundle ID for the application
    /// </summary>
    public static string BundleID
    {
      get
      {
        // Returns "1.0" off Android or when the plugin answers with an empty string. On Android,
        // GetCurAppVersion and GetCurAppBundleVersion pass whatever this yields on to the plugin.
        return CallJavaMethodString("GetCurAppBundleID", "1.0");
      }
    }



    /// <summary>
    /// Gets the ISO country code equivalent of the MNC (Mobile Network Code) for a device.
    /// </summary>
    public static string NetworkCountryISO
    {
      get
      {
        return CallJavaMethodString("GetNetworkCountryISO", PR_Config.instance.locale);
      }
    }

    /// <summary>
    /// Gets the country ISO based on the sim's MCC (mobile country code) for a device.
    /// </summary>
    public static string SimCountryISO
    {
      get
      {
        return CallJavaMethodString("GetSimCountryISO", PR_Config.instance.locale);
      }
    }

    /// <summary>
    /// Gets the software version code for a device.
    /// </summary>
    public static string SoftwareVersion
    {
      get
      {
        return CallJavaMethodString("GetSoftwareVersion");
      }
    }

    /// <summary>
    /// Gets the phone type for a device.
    /// </summary>
    public static string PhoneType
    {
      get
      {
        return CallJavaMethodString("GetPhoneType");
      }
    }


    /// <summary>
    /// Obtain the permission status for a given android permission
    /// </summary>
    /// <returns>the permission status</returns>
    /// <param name="permission">Permission.</param>
    public static AndroidPermissions.StatusResponse GetPermissionStatus(string permission)
    {
      // The plugin's int is cast straight to StatusResponse, so it has to use the same values, -1
      // to 2. Off Android the helper returns 0, which reads as PERMISSION_RESPONSE_GRANTED.
      return (AndroidPermissions.StatusResponse)CallJavaMethodIntegerWithParams("GetPermissionStatus", permission);
    }

    /// <summary>
    /// Checks the app's self permission status
    /// </summary>
    public static int CheckSelfPermission
    {
      get
      {
        // Each read makes a new plugin call; off Android it is 0.
        return CallJavaMethodInteger("CheckSelfPermission");
      }
    }

    /// <summary>
    /// Requests given list of native permissions from android ingame client.
    /// </summary>
    /// <param name="permissions">Permissions.</param>
    public static int RequestPermissions(string[] permissions)
    {
      // Joins the names with commas, e.g. {CAMERA, READ_CONTACTS} becomes
      // "android.permission.CAMERA,android.permission.READ_CONTACTS". An empty array sends an
      // empty string, and a null array throws in the foreach.
      StringBuilder builder = new StringBuilder();
      int index = 0;

      foreach (string permission in permissions)
      {
        if (index == 0)
        {
          builder.Append(permission);
        }
        else
        {
          builder.Append("," + permission);
        }
        index++;
      }
      // The list is sent as one comma-joined string argument, not as a Java array.
      return CallJavaMethodInteger("RequestPermissions", builder.ToString());
    }

    /// <summary>
    /// Requests a given permission from native android client.
    /// </summary>
    /// <param name="permission">Permission.</param>
    public static int RequestPermission(string permission)
    {
      return CallJavaMethodInteger("RequestPermission", permission);
    }

    /// <summary>
    /// Determines if User wants rationale or not
    /// </summary>
    /// <returns><c>true</c>, if the request permission rationale should be shown, <c>false</c> otherwise.</returns>
    /// <param name="permission">Permission.</param>
    public static bool ShouldShowRequestPermissionRationale(string permission)
    {
      // PR_Events.FireAndroidPermissionCallback calls this for each denied result and marks the
      // result NeverAskAgain when it returns false. Off Android it returns false.
      return CallJavaMethodBoolean("ShouldShowRequestPermissionRationale", permission);
    }

    public static void GotoAppSettings()
    {
      CallJavaMethod("GotoAppSettings");
    }

    public static void CallPhone(string phNo, bool forceDial = true)
    {
      // forceDial travels as a Java boolean next to the number.
      CallJavaMethod("CallPhone", phNo, forceDial);
    }

    public static void SendSMS(string receiverNo, string message)
    {
      CallJavaMethod("SendSMS", receiverNo, message);
    }

    /// <summary>
    /// This one-argument overload sends only the message text to the plugin's SendSMS.
    /// </summary>
    public static void SendSMS(string message)
    {
      CallJavaMethod("SendSMS", message);
    }

    public static void SendSMSDirect(string receiverNo, string message)
    {
      CallJavaMethod("SendSMSDirect", receiverNo, message);
    }

    public static void ComposeEmail(string emailAddress, string subject = "Greetings")
    {
      CallJavaMethod("ComposeEmail", emailAddress, subject);
    }

    private static void CallJavaMethod(string methodName, string params1)
    {
      // Every helper starts with this guard, so non-Android builds never reach _androidPlugin; on
      // Android the helpers rely on Initialise having set it.
      if (Application.platform != RuntimePlatform.Android)
        return;

      _androidPlugin.Call(methodName, params1);
    }

    private static void CallJavaMethod(string methodName, string params1, string params2)
    {
      if (Application.platform != RuntimePlatform.Android)
        return;

      _androidPlugin.Call(methodName, params1, params2);
    }

    private static void CallJavaMethod(string methodName, string params1, bool params2)
    {
      if (Application.platform != RuntimePlatform.Android)
        return;

      _androidPlugin.Call(methodName, params1, params2);
    }

    private static void CallJavaMethod(string methodName, string params1, string params2, string params3, double params4)
    {
      if (Application.platform != RuntimePlatform.Android)
        return;

      _androidPlugin.Call(methodName, params1, params2, params3, params4);
    }

    private static void CallJavaMethod(string methodName, string[] params1)
    {
      if (Application.platform != RuntimePlatform.Android)
        return;

      Debug.Log("Trying to call with string array : " + methodName);
      // A string[] converts directly to Call's params object[] argument, so each element goes to
      // Java as a separate argument, and the string result is discarded.
      _androidPlugin.Call<string>(methodName, params1);
    }

    private static void CallJavaMethod(string methodName)
    {
      if (Application.platform != RuntimePlatform.Android)
        return;

      _androidPlugin.Call(methodName);
    }

    private static string CallJavaMethodString(string methodName, string defaultReturn = "")
    {
      if (Application.platform != RuntimePlatform.Android)
        return defaultReturn;

      string str = "";

      // Calls the method with no arguments; defaultReturn is never sent to Java.
      str = _androidPlugin.Call<string>(methodName);
      // Only an exact empty string is swapped for defaultReturn.
      if (str == "") str = defaultReturn;
      return str;
    }

    private static bool CallJavaMethodBoolean(string methodName)
    {
      if (Application.platform != RuntimePlatform.Android)
        return false;

      return _androidPlugin.Call<bool>(methodName);
    }

    private static bool CallJavaMethodBoolean(string methodName, string params1)
    {
      if (Application.platform != RuntimePlatform.Android)
        return false;

      return _androidPlugin.Call<bool>(methodName, params1);
    }

    private static bool CallJavaMethodBooleanWithParams(string methodName, string params1)
    {
      if (Application.platform != RuntimePlatform.Android)
        return false;

      return _androidPlugin.Call<bool>(methodName, params1);
    }

    private static int CallJavaMethodInteger(string methodName)
    {
      if (Application.platform != RuntimePlatform.Android)
        return 0;

      return _androidPlugin.Call<int>(methodName);
    }

    private static int CallJavaMethodObjects(string methodName, object[] objs)
    {
      if (Application.platform != RuntimePlatform.Android)
        return 0;

      // objs serves as the argument list itself, one Java argument per element.
      return _androidPlugin.Call<int>(methodName, objs);
    }

    private static int CallJavaMethodInteger(string methodName, string params1)
    {
      if (Application.platform != RuntimePlatform.Android)
        return 0;

      return _androidPlugin.Call<int>(methodName, params1);
    }

    private static int CallJavaMethodInteger(string methodName, string[] params1)
    {
      if (Application.platform != RuntimePlatform.Android)
        return 0;

      Debug.Log("Trying to call with int/string array : " + methodName);
      // As in the string[] overload above, the elements are passed as separate arguments.
      return _androidPlugin.Call<int>(methodName, params1);
    }

    private static int CallJavaMethodIntegerWithParams(string methodName, string params1)
    {
      if (Application.platform != RuntimePlatform.Android)
        return 0;

      return _androidPlugin.Call<int>(methodName, params1);
    }

    private static double CallJavaMethodDoubleWithParams(string methodName, string params1)
    {
      // Off Android this returns 1.0 instead of calling Java.
      if (Application.platform != RuntimePlatform.Android)
        return 1.0;

      return _androidPlugin.Call<double>(methodName, params1);
    }

    private static string CallJavaMethodStringWithParams(string methodName, string params1)
    {
      // Off Android this returns "1.0" instead of calling Java.
      if (Application.platform != RuntimePlatform.Android)
        return "1.0";

      return _androidPlugin.Call<string>(methodName, params1);
    }
  }
}
