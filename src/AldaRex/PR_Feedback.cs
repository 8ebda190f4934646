/*
 * Sends a feedback message or lists feedback through the inherited Post and Get, and supplies its
 * own callBackDefault that only logs the response.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_Feedback : PR_Resource
    {
        public string message;

        public PR_Feedback() { }

        public PR_Feedback(Hashtable data)
        {
            SetData(data);
        }

        /// <summary>
        /// Takes a Hashtable instead of a JObject and reads only message, without calling a base
        /// SetData.
        /// </summary>
        public void SetData(Hashtable data)
        {
            message = PR_Utility.ParseString(data, "message");
        }

        public void GiveFeedback(string message, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();
            AddAppDetails(ref data);
            data.Add("message", message);

            if (callbackFunction == null)
            {
                Post("/feedbacks", data, callBackDefault);
                return;
            }
            Post("/feedbacks", data, callbackFunction);
        }

         /// <summary>
         /// This one-argument Get is an overload; the call inside resolves to the inherited
         /// three-argument Get.
         /// </summary>
         public void Get(Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();
            AddAppDetails(ref data);

            if (callbackFunction == null)
            {
                Get("/feedbacks", data, callBackDefault);
                return;
            }
            Get("/feedbacks", data, callbackFunction);
        }

        /// <summary>
        /// Logs the body on success or the error text otherwise, but only while
        /// PR_Config.bReleaseVersion is false; it returns 0 in every case.
        /// </summary>
        private int callBackDefault(WWW www)
        {
            if (www.error == null)
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log(www.text);
            }
            else if (!PR_Config.bReleaseVersion)
                Debug.Log(www.error);

            return 0;
        }
    }
}
