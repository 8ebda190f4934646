/*
 * Keeps the sdk's settings on one Unity component, which is found or created on first use and kept
 * across scene loads. Two passes read the same PR_Config text resource: the static constructor
 * fills the statics once, and Awake overwrites the instance fields and then copies Host into
 * WebHosts.Server. Log prints to the Unity console only while bReleaseVersion is false.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    /// <summary>
    /// Settings of the sdk. The values come from the settings file Resources/PR_Config.json:
    /// the statics when the class is first used, the others when the object wakes.
    /// </summary>
    public class PR_Config : MonoBehaviour
    {
        private static PR_Config s_Instance = null;

        public static PR_Config instance
        {
            get
            {
                if (s_Instance == null)
                {
                    // An existing component in the loaded scenes is used first. A new GameObject
                    // is created, and kept across loads, only when none is found.
                    s_Instance = FindObjectOfType(typeof(PR_Config)) as PR_Config;
                    if (s_Instance == null)
                    {
                        GameObject obj = new GameObject("PR_Config");
                        DontDestroyOnLoad(obj);
                        s_Instance = obj.AddComponent<PR_Config>();
                    }
                }

                return s_Instance;
            }
        }

        //Debug logs are off in a release version
        public static bool bReleaseVersion = false;
        public static string SecretCode = "";
        public static string Platform = "android";

        //Server address, without a trailing slash
        public string Host = "http://127.0.0.1:5080";
        public ServerConfig serverConfig = new ServerConfig();
        public CampaignConfig campaignConfig = new CampaignConfig();
        public bool bEasypointDemo = false;
        public bool bTestPayments = false;
        public string configPayments = "";
        public string BundleID = "";
        public string appSKU = "";
        public string ChatPublicID = "";

        //Used in place of the device's values off Android
        public string curVersion = "1.0";
        public double curBundleVersion = 1;
        public string locale = "";
        public string simulatedDeviceID = "";

        static PR_Config()
        {
            string text = SettingsText();
            // With no settings resource, the statics keep their initial values.
            if (text == null)
                return;

            JObject settings = JObject.Parse(text);
            // A missing key gives a null token, so the nullable cast yields null and ?? keeps the
            // current value. For example, a file without "Platform" leaves Platform as "android".
            bReleaseVersion = (bool?)settings["bReleaseVersion"] ?? bReleaseVersion;
            SecretCode = (string)settings["SecretCode"] ?? SecretCode;
            Platform = (string)settings["Platform"] ?? Platform;
        }

        static string SettingsText()
        {
            TextAsset settings = Resources.Load<TextAsset>("PR_Config");
            return settings == null ? null : settings.text;
        }

        void Awake()
        {
            // The first component to wake becomes the shared instance. Later ones still load the
            // settings but never replace it.
            if (s_Instance == null)
                s_Instance = this;

            string text = SettingsText();
            if (text != null)
                JsonUtility.FromJsonOverwrite(text, this);

            // Runs after the overwrite, so WebHosts.Server receives the file's Host rather than
            // the default.
            WebHosts.Server = Host;
        }

        void OnApplicationQuit()
        {
            // Clearing the reference on quit stops the getter from handing out this component
            // after the application ends.
            s_Instance = null;
        }

        public static void Log(string message)
        {
            if (!bReleaseVersion)
                Debug.Log(message);
        }
    }
}
