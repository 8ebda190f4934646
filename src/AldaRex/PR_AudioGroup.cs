/*
 * Holds an audio group (title, description, slug) and fetches a page of groups or one group's
 * details. Both fetches build a table from AddAppDetails plus their own parameters. They send it
 * with Get to the caller's callback, or to the inherited callBackDefault when none is given.
 * ProcessTexts converts only the title, so description keeps its raw text.
 */
using System;
using System.Collections;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_AudioGroup : PR_Resource
    {
        public string title = "";
        public string description = "";
        public string slug = "";

        public PR_AudioGroup() { }

        public PR_AudioGroup(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);

            title = PR_Utility.ParseString(data, "title", false);
            slug = PR_Utility.ParseString(data, "slug", false);
            description = PR_Utility.ParseString(data, "description", false);
        }

        /// <summary>
        /// Converts the title in place with MMText; running it twice converts it twice.
        /// </summary>
        public void ProcessTexts()
        {
            title = Lordatec.MMText.MMText.processText(title, Lordatec.MMText.MMText.TEXT_UNICODE, true, false);
        }

        #region GET

        /// <summary>
        /// Defaults ask for ten groups of page 0, ordered by updated_at with order -1.
        /// </summary>
        public static void GetAudioGroups(string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            PR_AudioGroup tempObj = new PR_AudioGroup();
            tempObj.GetAudioGroupsInternal(order_by, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetAudioGroupDetails(string audio_group_id, Func<WWW, int> callbackFunction = null)
        {
            PR_AudioGroup tempObj = new PR_AudioGroup();
            tempObj.GetAudioGroupDetailsInternal(audio_group_id, callbackFunction);
        }

        /// <summary>
        /// Sends the paging and sort values to "/audio_groups" as given.
        /// </summary>
        public void GetAudioGroupsInternal(string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            param.Add("order_by", order_by);
            param.Add("order", order);
            param.Add("page_index", page_index);
            param.Add("count_per_page", count_per_page);

            if (callbackFunction == null)
                Get("/audio_groups", param, callBackDefault);
            else
                Get("/audio_groups", param, callbackFunction);
        }

        /// <summary>
        /// Uses the singular "/audio_group" path with the group id.
        /// </summary>
        public void GetAudioGroupDetailsInternal(string audio_group_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            param.Add("audio_group_id", audio_group_id);

            if (callbackFunction == null)
                Get("/audio_group", param, callBackDefault);
            else
                Get("/audio_group", param, callbackFunction);
        }
        #endregion
    }
}
