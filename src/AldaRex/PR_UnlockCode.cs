/*
 * Models an unlock code and sends the requests that activate, revoke or buy codes. Activate and
 * Revoke post the code together with this device's id from PR_NativeWrapper.DeviceID. Buy sends a
 * shop id and an amount as a GET. Each static entry point builds a new instance, and every
 * internal method uses callBackDefault when no callback is given. SetData reads a Hashtable and
 * sets the timestamps itself.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_UnlockCode : PR_Resource
    {
        public string app_name;
        public string unlock_code;
        public string price_tier;
        public string status;
        public string device_id;
        /// <summary>
        /// The USD price is a float and the MMK price an int, so only the USD value keeps
        /// fractional amounts.
        /// </summary>
        public float price_usd;
        public int price_mmk;
        public int activation_count;
        public bool published;
        public bool activated;

        public PR_UnlockCode ()
        {
        }

        public PR_UnlockCode (Hashtable data)
        {
            SetData (data);
        }

        /// <summary>
        /// Does not call the base SetData; created_at and updated_at are assigned directly at the
        /// end instead.
        /// </summary>
        public override void SetData (Hashtable data)
        {
            app_name = PR_Utility.ParseString (data, "app_name");
            unlock_code = PR_Utility.ParseString (data, "unlock_code");
            price_tier = PR_Utility.ParseString (data, "price_tier");
            status = PR_Utility.ParseString (data, "status");
            device_id = PR_Utility.ParseString (data, "device_id");
            price_usd = PR_Utility.ParseFloat (data, "price_usd");
            price_mmk = PR_Utility.ParseInt (data, "price_mmk");
            activation_count = PR_Utility.ParseInt (data, "activation_count");
            published = PR_Utility.ParseBool (data, "published");
            activated = PR_Utility.ParseBool (data, "activated");
            created_at = PR_Utility.ParseDate (data, "created_at");
            updated_at = PR_Utility.ParseDate (data, "updated_at");
        }

        public static void Activate(string unlock_code, Func<WWW, int> callbackFunction = null)
        {
            PR_UnlockCode resourceInstance = new PR_UnlockCode ();
            resourceInstance.ActivateInternal (unlock_code, callbackFunction);
        }

        public static void Revoke(string unlock_code, Func<WWW, int> callbackFunction = null)
        {
            PR_UnlockCode resourceInstance = new PR_UnlockCode ();
            resourceInstance.RevokeInternal (unlock_code, callbackFunction);
        }

        public static void Buy(string shop_id, int amount, Func<WWW, int> callbackFunction = null)
        {
            PR_UnlockCode resourceInstance = new PR_UnlockCode ();
            resourceInstance.BuyInternal (shop_id, amount, callbackFunction);
        }

        /// <summary>
        /// The device id is read when the request is built, so the request always carries the
        /// current device's id.
        /// </summary>
        public void ActivateInternal(string unlock_code, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            queryParams.Add ("unlock_code", unlock_code);
            queryParams.Add ("device_id", PR_NativeWrapper.DeviceID);
            if(callbackFunction == null)
                Post ("/unlock_code/activate", queryParams, callBackDefault);
            else
                Post ("/unlock_code/activate", queryParams, callbackFunction);
        }

        /// <summary>
        /// Sends the same two parameters as ActivateInternal; only the endpoint differs.
        /// </summary>
        public void RevokeInternal(string unlock_code, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            queryParams.Add ("unlock_code", unlock_code);
            queryParams.Add ("device_id", PR_NativeWrapper.DeviceID);
            if(callbackFunction == null)
                Post ("/unlock_code/revoke", queryParams, callBackDefault);
            else
                Post ("/unlock_code/revoke", queryParams, callbackFunction);
        }

        /// <summary>
        /// Unlike activate and revoke, buying is sent as a GET, with amount added as an int.
        /// </summary>
        public void BuyInternal(string shop_id, int amount, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            queryParams.Add ("shop_id", shop_id);
            queryParams.Add ("amount", amount);

            if(callbackFunction == null)
                Get ("/unlock_code/buy", queryParams, callBackDefault);
            else
                Get ("/unlock_code/buy", queryParams, callbackFunction);
        }

        private int callbackDefault(WWW www)
        {
            return 0;
        }
    }
}
