/*
 * Sends a Belverex subscription request and applies the server's reply to the signed-in user.
 * Subscribe and SubscribeFromWebsite each create a new instance. That instance's internal method
 * builds a Hashtable that starts with AddAppDetails, stores the caller's callback in
 * callerCallback, and sends the request with callBackUpdateUserInfo as the handler. The in-app
 * path uses Post with an empty path. The website path uses GetDirect with a full URL and adds the
 * user's device_web_udid. Whatever the reply, the caller's callback runs last if one was given.
 */
using UnityEngine;
using System.Collections;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_BelverexPayment : PR_Resource
    {
        public PR_BelverexPayment ()
        {

        }

        public PR_BelverexPayment (JObject data)
        {
            SetData (data);
        }

        public override void SetData (JObject data)
        {
            base.SetData (data);

        }

        /// <summary>
        /// Each call gets its own instance, so the callerCallback it stores belongs to that one
        /// request.
        /// </summary>
        public static void Subscribe(string belverex_config, string subscription_type, string product_code, string ph_no, int amount, string action, Func<WWW, int> callbackFunction = null)
        {
            Debug.Log ("Subscribing");
            PR_BelverexPayment resourceInstance = new PR_BelverexPayment ();
            resourceInstance.SubscribeInternal (belverex_config, subscription_type, product_code, ph_no, amount, action, callbackFunction);
        }

        public static void SubscribeFromWebsite(string subscription_type, string ph_no, int amount, string action, Func<WWW, int> callbackFunction = null)
        {
            PR_BelverexPayment resourceInstance = new PR_BelverexPayment ();
            resourceInstance.SubscribeFromWebsiteInternal ( subscription_type, ph_no, amount, action, callbackFunction);
        }

        public void SubscribeInternal(string belverex_config, string subscription_type, string product_code, string ph_no, int amount, string action, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            queryParams.Add ("belverex_config", belverex_config);
            queryParams.Add ("education_club_app_id", "APP_ID_PLACEHOLDER");
            queryParams.Add ("education_club_app_key", "APP_KEY_PLACEHOLDER");
            queryParams.Add ("product_code", product_code);
            queryParams.Add ("ph_no", ph_no);
            queryParams.Add ("amount", amount);
            queryParams.Add ("action", action);
            queryParams.Add ("subscription_type", subscription_type);
            // The callback is stored rather than passed to Post because callBackUpdateUserInfo
            // must handle the reply first and then hands the same WWW on to it.
            callerCallback = callbackFunction;
            Post ("", queryParams, callBackUpdateUserInfo);
        }

        public void SubscribeFromWebsiteInternal(string subscription_type, string ph_no, int amount, string action, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            // Reads device_web_udid from GlobalVariables.User, so that user must already be set
            // when this runs.
            queryParams.Add ("device_web_udid", GlobalVariables.User.device_web_udid);
            queryParams.Add ("subscription_type", subscription_type);
            queryParams.Add ("ph_no", ph_no);
            queryParams.Add ("amount", amount);
            queryParams.Add ("action", action);
            callerCallback = callbackFunction;
            GetDirect ("https://www.payments.example/payment/belverex/subscribe", queryParams, callBackUpdateUserInfo);
        }

        protected int callBackUpdateUserInfo(WWW www)
        {
            Box_BusyIndicator.instance.Hide ();
            if (string.IsNullOrEmpty (www.error))
            {
                int statusCode = -1;
                Hashtable data = LoadData (www.text, out statusCode);
                if (statusCode == 200)
                {
                    // The refresh event fires only after both user references are assigned, so
                    // listeners see the updated values.
                    PR_Profile.User = PR_Extensions.toJson(data);
                    GlobalVariables.User = PR_User.User;
                    PR_Events.FireUserRefreshEvent (true);
                }
                else {
                    string msg = PR_Utility.ParseString (data, "message");
                    // When the parsed "message" is empty, the raw response body is shown instead.
                    if (msg != "")
                        Box_Toast.instance.Show (msg, false);
                    else
                        Box_Toast.instance.Show (www.text, false);
                }
            } else Box_Toast.instance.Show (www.error, false);
            // Runs after the toast or profile update in every branch, including a transport error.
            if (callerCallback != null)
                callerCallback (www);

            return 0;
        }
    }


}
