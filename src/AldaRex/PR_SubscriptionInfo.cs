/*
 * Parses a subscription status record, keeping the strings from the server as they are and
 * deriving renewalDate from nextRenewDate.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_SubscriptionInfo: PR_Resource
    {
        public string productCode = "";
        public string msisdn = "";
        public string chargingType = "";
        public string nextRenewDate = "";
        public string subscription_type = "";
        /// <summary>
        /// Holds the object's creation time until SetData replaces it.
        /// </summary>
        public DateTime renewalDate = DateTime.Now;

        public PR_SubscriptionInfo ()
        {

        }

        public PR_SubscriptionInfo (JObject data)
        {
            SetData (data);
        }

        public override void SetData (JObject data)
        {
            base.SetData (data);
            productCode = PR_Utility.ParseString (data, "productCode", false);
            msisdn = PR_Utility.ParseString (data, "msisdn", false);
            chargingType = PR_Utility.ParseString (data, "chargingType", false);
            nextRenewDate = PR_Utility.ParseString (data, "nextRenewDate", false);
            subscription_type = PR_Utility.ParseString (data, "subscription_type", false);
            // Must stay after the nextRenewDate assignment, because it parses that field rather
            // than reading data again. The result for an empty or malformed string depends on
            // ParseDateFromString.
            renewalDate = PR_Utility.ParseDateFromString (nextRenewDate);
        }

    }
}
