/*
 * Models a sale record: the IAP item, the player who bought it, where the sale came from and
 * whether a referral was claimed. It also reports completed and attempted purchases to the server.
 * Both data constructors end in SetData, and the Hashtable one converts first through
 * JObject.FromObject. AddSaleRecord and AddAttemptedSaleRecord each create a fresh instance whose
 * internal method sends the same three fields, plus AddAppDetails, to /sales or /attempted_sales.
 */
using UnityEngine;
using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_Sale : PR_Resource
    {
        /// <summary>
        /// Initialized inline so iap and bought_player are non-null even after the default
        /// constructor, which never calls SetData.
        /// </summary>
        public PR_IAP iap = new PR_IAP ();
        public PR_Player bought_player = new PR_Player ();
        public string source = "";
        public string source_type = "";
        public bool referral_claimed = false;

        public PR_Sale ()
        {

        }

        public PR_Sale (Hashtable data)
        {
            SetData (JObject.FromObject (data));
        }

        public PR_Sale (JObject data)
        {
            SetData (data);
        }

        public override void SetData (JObject data)
        {
            base.SetData (data);
            // The nested objects are rebuilt from the "iap_item" and "player" sub-tables rather
            // than updated in place, so references held elsewhere to the old objects keep their
            // old values.
            iap = new PR_IAP (PR_Utility.ParseHashtable(data, "iap_item"));
            bought_player = new PR_Player (PR_Utility.ParseHashtable(data, "player"));
            source = PR_Utility.ParseString (data, "source", false);
            source_type = PR_Utility.ParseString (data, "source_type", false);
            referral_claimed = PR_Utility.ParseBool (data, "referral_claimed");
        }

        public static void AddSaleRecord(string iap_item, string source, string source_type, Func<WWW, int> callbackFunction = null)
        {
            PR_Sale resourceInstance = new PR_Sale ();
            resourceInstance.AddSaleRecordInternal (iap_item, source, source_type, callbackFunction);
        }

        public static void AddAttemptedSaleRecord(string iap_item, string source, string source_type, Func<WWW, int> callbackFunction = null)
        {
            PR_Sale resourceInstance = new PR_Sale ();
            resourceInstance.AddAttemptedSaleRecordInternal (iap_item, source, source_type, callbackFunction);
        }

        public void AddSaleRecordInternal(string iap_item, string source, string source_type, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            queryParams.Add ("iap_item", iap_item);
            queryParams.Add ("source", source);
            queryParams.Add ("source_type", source_type);
            // Without a caller callback the reply goes to callBackDefault. A supplied callback
            // replaces that handling; it does not run after it.
            if(callbackFunction == null)
                Post ("/sales", queryParams, callBackDefault);
            else
                Post ("/sales", queryParams, callbackFunction);
        }

        /// <summary>
        /// Sends the same parameters as AddSaleRecordInternal with the same callback rule; only the
        /// endpoint differs.
        /// </summary>
        public void AddAttemptedSaleRecordInternal(string iap_item, string source, string source_type, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            queryParams.Add ("iap_item", iap_item);
            queryParams.Add ("source", source);
            queryParams.Add ("source_type", source_type);
            if(callbackFunction == null)
                Post ("/attempted_sales", queryParams, callBackDefault);
            else
                Post ("/attempted_sales", queryParams, callbackFunction);
        }


    }
}
