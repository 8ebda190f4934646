/*
 * Holds a chapter, identified mainly by its slug, and fetches chapter lists from
 * "/education/chapters". The constructor can do a full parse or a minimal one that reads only the
 * slug. The fetch sends the search, subject and paging values and passes the response to the
 * caller's callback, or to callBackDefault.
 */
using System;
using System.Collections;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_Chapter : PR_Resource
    {
        public string slug = "";

        public PR_Chapter() { }

        /// <summary>
        /// With bMinimum true, only the slug is read and base.SetData is skipped, so the base
        /// fields keep their defaults.
        /// </summary>
        public PR_Chapter(JObject data, bool bMinimum = false)
        {
            if (bMinimum)
            {
                SetDataMinimum(data);
            }
            else
            {
                SetData(data);
            }
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);
            slug = PR_Utility.ParseString(data, "slug", false);
        }

        public void SetDataMinimum(JObject data)
        {
            slug = PR_Utility.ParseString(data, "slug", false);
        }

        public static void GetChapters(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            PR_Chapter tempObj = new PR_Chapter();
            tempObj.GetChaptersInternal(search_string, subject_id, subject_slug, order_by, order, page_index, count_per_page, callbackFunction);
        }

        /// <summary>
        /// search_string, subject_id and subject_slug are all added as given, even when null or
        /// empty; order -1 with "updated_at" is the default sort.
        /// </summary>
        public void GetChaptersInternal(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            param.Add("search_string", search_string);
            param.Add("subject_id", subject_id);
            param.Add("subject_slug", subject_slug);
            param.Add("order_by", order_by);
            param.Add("order", order);
            param.Add("page_index", page_index);
            param.Add("count_per_page", count_per_page);

            if (callbackFunction == null)
                Get("/education/chapters", param, callBackDefault);
            else
                Get("/education/chapters", param, callbackFunction);
        }
    }
}
