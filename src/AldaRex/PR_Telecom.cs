/*
 * Describes a telecom operator entry: operator code, included and excluded network codes, target
 * platforms, language, icon, number and a published flag. Both data constructors end in SetData,
 * and the Hashtable one converts first through JObject.FromObject.
 */
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_Telecom : PR_Resource
    {
        public string type = "";
        public string platforms = "";
        public string operator_code = "";
        public string lang = "";
        public string network_codes = "";
        public string excluded_network_codes = "";
        public bool published = false;
        public string title_en = "";
        public string title_mm = "";
        public string desc_en = "";
        public string desc_mm = "";
        public Hashtable data;
        public string icon_url = "";
        public string number = "";

        public PR_Telecom ()
        {
        }

        public PR_Telecom (Hashtable data)
        {
            SetData (JObject.FromObject (data));
        }

        public PR_Telecom (JObject data)
        {
            SetData (data);
        }

        public override void SetData (JObject data)
        {
            base.SetData (data);
            // Each of these fields is reassigned on every SetData call, so a second call
            // overwrites what the first one set.
            type = PR_Utility.ParseString (data, "type", false);
            operator_code = PR_Utility.ParseString (data, "operator_code", false);
            lang = PR_Utility.ParseString (data, "lang", false);
            // Both network code lists are kept as the strings the server sent; nothing here splits
            // them into separate codes.
            network_codes = PR_Utility.ParseString (data, "network_codes", false);
            excluded_network_codes = PR_Utility.ParseString (data, "excluded_network_codes", false);
            platforms = PR_Utility.ParseString (data, "platforms", false);
            icon_url = PR_Utility.ParseString (data, "icon_url", false);
            number = PR_Utility.ParseString (data, "number", false);
            published = PR_Utility.ParseBool (data, "published");
        }
    }
}
