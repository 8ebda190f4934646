/*
 * Holds an advertising campaign filled from a Hashtable rather than a JObject. It reads the title,
 * id, key and an ArrayList of advertisements. Its SetData is not an override, so it does not run
 * the base parsing.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_Campaign : PR_Resource
    {
        public string title = "";
        public string campaign_id = "";
        public string campaign_key = "";
        public ArrayList advertisements;
        private Func<WWW, int> callbackMiddleware;

        public PR_Campaign(){ }

        public PR_Campaign(Hashtable data)
        {
            SetData(data);
        }

        /// <summary>
        /// Takes a Hashtable and uses the ParseString overload without the extra flag.
        /// </summary>
        public void SetData(Hashtable data)
        {
            title = PR_Utility.ParseString(data, "title");
            campaign_id = PR_Utility.ParseString(data, "campaign_id");
            campaign_key = PR_Utility.ParseString(data, "campaign_key");


            advertisements = PR_Utility.ParseArrayList(data, "advertisements");
        }
    }
}
