/*
 * Represents one transaction, with its IAP id, amount, balance and game type, and requests the
 * transaction list from /transactions. There is no static wrapper, so a caller constructs an
 * instance and calls GetTransactions on it.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_Transaction : PR_Resource
    {
        public string iap_id = "";
        public int amount = 0;
        public int balance = 0;
        public string game_type = "";

        public PR_Transaction ()
        {
        }

        public PR_Transaction (Hashtable data)
        {
            SetData (JObject.FromObject (data));
        }

        public override void SetData (JObject data)
        {
            base.SetData (data);
            iap_id = PR_Utility.ParseString (data, "iap_id", false);
            // amount and balance are stored as ints, so values from the server are read as whole
            // numbers.
            amount = PR_Utility.ParseInt (data, "amount");
            balance = PR_Utility.ParseInt (data, "balance");
            game_type = PR_Utility.ParseString (data, "game_type", false);
        }

        /// <summary>
        /// Sends only the app details as parameters. A supplied callback replaces callBackDefault;
        /// otherwise the default handler gets the reply.
        /// </summary>
        public void GetTransactions(Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            if(callbackFunction == null)
                Get ("/transactions", queryParams, callBackDefault);
            else
                Get ("/transactions", queryParams, callbackFunction);
        }
    }
}
