/*
 * Models one cross-promotion advertisement and sends the ad requests: loading a campaign's ads,
 * and raising view and click counts for ads and interstitials. Each static entry point creates a
 * fresh instance and calls its matching Internal method. That method adds the shared app details
 * plus its own arguments, then issues a GET or POST. CacheAds routes the response through
 * callbackAdvertisements, which keeps only ads for other apps not yet on the device, shuffles
 * them, stores them in PR_Profile.CachedAds and then calls the caller's callback. SetData fills an
 * instance from one JSON ad record.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;
using Lordatec.MMText;

namespace AldaRex
{
    public class PR_Advertisement : PR_Resource
    {
        /// <summary>
        /// Per-language text table; desc_short is looked up by languageCode to build
        /// localised_description.
        /// </summary>
        public JObject desc_short;
        public JObject desc_long;
        public JObject store_links;
        public JObject images;

        public string bundle_id;

        public PR_Advertisement() { }

        public PR_Advertisement(JObject data)
        {
            SetData(data);
        }

        /// <summary>
        /// Runs the base parsing first, then reads the ad-specific fields. The localised
        /// description is built last because it depends on desc_short already being set.
        /// </summary>
        public override void SetData(JObject data)
        {
            base.SetData(data);

            desc_short      = PR_Utility.ParseHashtable(data, "desc_short");
            desc_long       = PR_Utility.ParseHashtable(data, "desc_long");

            store_links     = PR_Utility.ParseHashtable(data, "store_links");
            images          = PR_Utility.ParseHashtable(data, "images");

            bundle_id       = PR_Utility.ParseString(data, "bundle_id", false);

            // Picks the desc_short entry keyed by the current language code, then passes it
            // through MMText.processText before keeping it.
            localised_description = PR_Utility.ParseString(desc_short, languageCode, false);
            localised_description = MMText.processText(localised_description);
        }

        /// <summary>
        /// An ad with no Play Store link counts as installed. Otherwise the native wrapper checks
        /// the bundle id on the device.
        /// </summary>
        public bool IsInstalled
        {
            get
            {
                if (string.IsNullOrEmpty(GetDownloadLink())) return true;

                return PR_NativeWrapper.IsAppInstalled(bundle_id);
            }
        }

        /// <summary>
        /// Requests the configured campaign's ads and passes the response straight to the callback,
        /// without the filtering and caching that CacheAds performs.
        /// </summary>
        public static void LoadAdvertisements(System.Func<WWW, int> callbackFunction = null)
        {
            PR_Advertisement req = new PR_Advertisement();
            req.GetAdsInternal(PR_Config.instance.campaignConfig.ID, PR_Config.instance.campaignConfig.Key, callbackFunction);
        }

        /// <summary>
        /// Sends the same request as LoadAdvertisements but for an explicit campaign. The response
        /// is filtered and cached before the caller's callback runs.
        /// </summary>
        public static void CacheAds(string campaignID, string campaignKey, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Advertisement req = new PR_Advertisement();
            req.LoadAdvertisementsFromCampaignInternal(campaignID, campaignKey, callbackFunction);
        }

        public static void IncreaseInterstitialViewCount(string advertisement_id, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Advertisement req = new PR_Advertisement();
            req.IncreaseInterstitialViewCountInternal(advertisement_id, callbackFunction);
        }

        public static void IncreaseInterstitialClickCount(string advertisement_id, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Advertisement req = new PR_Advertisement();
            req.IncreaseInterstitialClickCountInternal(advertisement_id, callbackFunction);
        }

        public static void IncreaseViewCount(int count_to_add, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Advertisement req = new PR_Advertisement();
            req.IncreaseViewCountInternal(count_to_add, callbackFunction);
        }

        public static void IncreaseClickCount(int count_to_add, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Advertisement req = new PR_Advertisement();
            req.IncreaseClickCountInternal(count_to_add, callbackFunction);
        }

        /// <summary>
        /// Only the playstore entry of store_links is read; any other store keys are ignored.
        /// </summary>
        public string GetDownloadLink()
        {
            return PR_Utility.ParseString(store_links, "playstore", false);
        }

        // ------------------------
        // Internal functions
        // ------------------------

        // Get advertisements ...
        public void GetAdsInternal(string campaign_id, string campaign_key, System.Func<WWW, int> callbackFunction = null)
        {
            // Asks for every ad in the campaign. The caller's callback gets the raw response;
            // without one, the no-op callbackDefault is used.
            Hashtable requestArgList = new Hashtable();

            PR_Resource.AddAppDetails(ref requestArgList);

            requestArgList.Add("campaign_id", campaign_id);
            requestArgList.Add("campaign_key", campaign_key);

            if (callbackFunction == null)
                Get("/advertisements/all", requestArgList, callBackDefault);
            else
                Get("/advertisements/all", requestArgList, callbackFunction);
        }

        public void LoadAdvertisementsFromCampaignInternal(string campaign_id, string campaign_key, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable requestArgList = new Hashtable();

            PR_Resource.AddAppDetails(ref requestArgList);

            requestArgList.Add("campaign_id", campaign_id);
            requestArgList.Add("campaign_key", campaign_key);

            // Kept so that callbackAdvertisements can pass the same response on after it has
            // cached the ads.
            callerCallback = callbackFunction;

            Get("/advertisements/all", requestArgList, callbackAdvertisements);
        }

        public void IncreaseInterstitialViewCountInternal(string advertisement_id, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable requestArgList = new Hashtable();

            PR_Resource.AddAppDetails(ref requestArgList);

            requestArgList.Add("advertisement_id", advertisement_id);

            if (callbackFunction == null)
                Post("/advertisements/increase_interstitial_view_count", requestArgList, callbackDefault);
            else
                Post("/advertisements/increase_interstitial_view_count", requestArgList, callbackFunction);
        }

        public void IncreaseInterstitialClickCountInternal(string advertisement_id, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable requestArgList = new Hashtable();

            PR_Resource.AddAppDetails(ref requestArgList);

            requestArgList.Add("advertisement_id", advertisement_id);

            if (callbackFunction == null)
                Post("/advertisements/increase_interstitial_click_count", requestArgList, callbackDefault);
            else
                Post("/advertisements/increase_interstitial_click_count", requestArgList, callbackFunction);
        }

        /// <summary>
        /// Sends this ad's id with the amount to add, for example 1 for a single view.
        /// </summary>
        public void IncreaseViewCountInternal(int count_to_add, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable requestArgList = new Hashtable();

            PR_Resource.AddAppDetails(ref requestArgList);

            requestArgList.Add("_id", my_id);
            requestArgList.Add("count_to_add", count_to_add);

            if (callbackFunction == null)
                Post("/advertisements/increase_view_count", requestArgList, callbackDefault);
            else
                Post("/advertisements/increase_view_count", requestArgList, callbackFunction);
        }

        /// <summary>
        /// Sends the same fields as the view-count request plus the configured campaign's MongoID,
        /// so the server also receives which campaign the click belongs to.
        /// </summary>
        public void IncreaseClickCountInternal(int count_to_add, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable requestArgList = new Hashtable();

            PR_Resource.AddAppDetails(ref requestArgList);

            requestArgList.Add("_id", _id);
            requestArgList.Add("campaign_id", PR_Config.instance.campaignConfig.MongoID);
            requestArgList.Add("count_to_add", count_to_add);

            if (callbackFunction == null)
                Post("/advertisements/increase_click_count", requestArgList, callbackDefault);
            else
                Post("/advertisements/increase_click_count", requestArgList, callbackFunction);
        }
        // ---------------
        // Callback Funcs
        // ---------------

        int callbackAdvertisements(WWW www)
        {
            // A failed request skips filtering and leaves the cached ads untouched, but the
            // caller's callback still runs with the same response. The list is used only when
            // LoadJDataArray reports code 200.
            if (www.error == null)
            {
                int resultCode = -1;
                JArray resultData = LoadJDataArray(www.text, out resultCode);
                if (resultCode == 200)
                {
                    JArray displayableAds = new JArray();
                    // An ad is kept only when its bundle_id differs from this app's own bundle id
                    // and the app it promotes is not installed. For example, of three ads where
                    // one promotes this app and one is already installed, only one is cached.
                    foreach (JObject ad in resultData)
                    {
                        string appBundleID = PR_Config.instance.BundleID;
                        PR_Advertisement mad = new PR_Advertisement(ad);
                        string adBundleID = mad.bundle_id;
                        if (appBundleID != adBundleID && !PR_NativeWrapper.IsAppInstalled(mad.bundle_id))
                        {
                            displayableAds.Add(ad);
                        }
                    }

                    // The kept ads are shuffled before caching, so the stored order need not match
                    // the server's order. An empty result still replaces the previous cache.
                    displayableAds.Shuffle();
                    PR_Profile.CachedAds = displayableAds.toJson();
                }
            }

            if (callerCallback != null)
                callerCallback(www);

            return 0;
        }

        /// <summary>
        /// No-op handler used when a caller passes no callback; the response is ignored.
        /// </summary>
        int callbackDefault(WWW www) { return 0; }
    }
}
