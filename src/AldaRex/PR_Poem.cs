/*
 * Fetches poem lists and single poem details from the education endpoints, and wraps returned poem
 * JSON as content objects. The static helpers create a temporary PR_Poem. Its Internal method adds
 * the app credentials via AddAppDetails plus the query fields, then issues a GET. With no
 * callback, the reply goes only to callBackDefault, which just logs in non-release builds.
 */
using System;
using System.Collections; 
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{

    public class PR_Poem : PR_BaseContent
    {

        public PR_Poem() { }

        public PR_Poem(JObject data)
        {
            SetData(data);
        }

        /// <summary>
        /// Adds no fields of its own; all parsing happens in the base class.
        /// </summary>
        public override void SetData(JObject data)
        {
            base.SetData(data);
        }

        /// <summary>
        /// Defaults sort by updated_at with order -1 and return the first page (index 0) with 10
        /// items per page.
        /// </summary>
        public static void GetPoems(String search_string, String subject_id, String subject_slug, String order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            PR_Poem poem = new PR_Poem();
            poem.GetPoemsInternal(search_string, subject_id, subject_slug, order_by, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetPoemDetails(String poem_id, Func<WWW, int> callbackFunction = null)
        {
            PR_Poem poem = new PR_Poem();
            poem.GetPoemDetailsInternal(poem_id, callbackFunction);
        }


        public void GetPoemsInternal(String search_string, String subject_id, String subject_slug, String order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();
            PR_Resource.AddAppDetails(ref data);
            data.Add("search_string", search_string);
            data.Add("subject_id", subject_id);
            data.Add("subject_slug", subject_slug);
            data.Add("order_by", order_by);
            data.Add("order", order);
            data.Add("page_index", page_index);
            data.Add("count_per_page", count_per_page);
            // callBackDefault is an instance method, so the delegate keeps the temporary PR_Poem
            // referenced until the connector invokes it.
            if (callbackFunction == null)
            {
                PR_Resource.Get("/education/poems", data, callBackDefault);
                return;
            }

            PR_Resource.Get("/education/poems", data, callbackFunction);

        }

        public void GetPoemDetailsInternal(String poem_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();
            PR_Resource.AddAppDetails(ref data);
            data.Add("poem_id", poem_id);
            if (callbackFunction == null)
            {
                PR_Resource.Get("/education/poem/details", data, callBackDefault);
                return;
            }

            PR_Resource.Get("/education/poem/details", data, callbackFunction);

        }
    }
}
