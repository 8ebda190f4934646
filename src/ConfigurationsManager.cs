using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AldaRex;

/// <summary>
/// Keeps the game's server configuration: configs is the "data" of the configuration
/// "config_type_01" (bonus values, iap_items by ShopItemType name, telecom_payments) and
/// configGame the "data" of the settings "global-settings" (customer_service_numbers). Both are
/// saved in PR_Profile (Configuration, ConfigGlobalSettings) and read back from there at start, so
/// the last download stays in use offline.
/// </summary>
public class ConfigurationsManager : MonoBehaviour
{
    public JObject configs = new JObject();
    public JObject configGame = new JObject();

    protected bool bDownloading = false;

    void Awake()
    {
        configs = ToJObject(PR_Profile.Configuration);
        configGame = ToJObject(PR_Profile.ConfigGlobalSettings);
    }

    /// <summary>
    /// Asks the server for both. While a download is running another call does nothing, unless
    /// bForce.
    /// </summary>
    public virtual void DownloadLatestConfigurations(bool bForce = false)
    {
        if (bDownloading && !bForce)
            return;

        bDownloading = true;
        PR_Configuration.GetConfiguration("config_type_01", callbackConfiguration);
        PR_Setting.GetSettings("global-settings", callbackSettings);
    }

    public JArray GetIAPList(ShopItemType type)
    {
        return configs.SelectToken("iap_items." + type) as JArray ?? new JArray();
    }

    public JArray GetTelcomPayments()
    {
        return configs["telecom_payments"] as JArray ?? new JArray();
    }

    protected int callbackConfiguration(WWW www)
    {
        bDownloading = false;

        JObject data = LoadConfigData(www);
        if (data != null)
        {
            configs = data;
            PR_Profile.Configuration = data.ToString(Formatting.None);
        }
        return 0;
    }

    protected int callbackSettings(WWW www)
    {
        JObject data = LoadConfigData(www);
        if (data != null)
        {
            configGame = data;
            PR_Profile.ConfigGlobalSettings = data.ToString(Formatting.None);
        }
        return 0;
    }

    /// <summary>
    /// The "data" object of a successful reply, or null.
    /// </summary>
    JObject LoadConfigData(WWW www)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            if (!PR_Config.bReleaseVersion)
                Debug.Log(www.error);
            return null;
        }

        int statusCode = -1;
        JObject message = PR_Resource.LoadJData(www.text, out statusCode);
        if (statusCode != 200)
            return null;

        return message["data"] as JObject ?? new JObject();
    }

    static JObject ToJObject(string json)
    {
        return string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
    }
}
