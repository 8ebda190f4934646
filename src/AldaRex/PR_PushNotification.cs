/*
 * Holds the fields of a received push notification payload, each read from a Hashtable by key
 * through PR_Utility.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_PushNotification : PR_Resource
    {
        public String pw_msg = "";
        public String p = "";
        public String pri = "";
        public String vib = "";
        public String title = "";
        public string collapse_key = "";
        public Boolean onStart;
        public Boolean foreground;

        public PR_PushNotification()
        {
        }

        public PR_PushNotification(Hashtable data)
        {
            SetData(data);
        }
        /// <summary>
        /// Overrides the Hashtable overload without calling base, so my_id, the dates and the
        /// localised text are not set here. The parameterless constructor leaves the strings empty
        /// and both flags false.
        /// </summary>
        public override void SetData(Hashtable data)
        {
            pw_msg = PR_Utility.ParseString(data, "pw_msg");
            p = PR_Utility.ParseString(data, "p");
            pri = PR_Utility.ParseString(data, "pri");
            vib = PR_Utility.ParseString(data, "vib");
            title = PR_Utility.ParseString(data, "title");
            collapse_key = PR_Utility.ParseString(data, "collapse_key");
            onStart = PR_Utility.ParseBool(data, "onStart");
            foreground = PR_Utility.ParseBool(data, "foreground"); 
        }
    }
}
