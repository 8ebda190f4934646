/*
 * Holds education content items and fetches a filtered page of them or one item's details. All
 * parsing comes from PR_BaseContent, so titles, bodies and localised text follow the rules there.
 * The list request sends the search, subject, sort and paging values plus the is_body_included
 * flag. Both requests pass the response to the caller's callback, or to callBackDefault when none
 * is given.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_Content : PR_BaseContent
    {
        public PR_Content() { }
        public PR_Content(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);
        }

        #region GET

        /// <summary>
        /// By default bodies are left out of the list and ten items of page 0 are asked for, newest
        /// updated first.
        /// </summary>
        public static void GetContents(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", bool is_body_included = false, int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            PR_Content tempObj = new PR_Content();
            tempObj.GetContentsInternal(search_string, subject_id, subject_slug, order_by, is_body_included, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetContentDetails(string content_id, Func<WWW, int> callbackFunction = null)
        {
            PR_Content tempObj = new PR_Content();
            tempObj.GetContentDetailsInternal(content_id, callbackFunction);
        }

        /// <summary>
        /// The search and subject filters are added as given, even when null or empty.
        /// </summary>
        public void GetContentsInternal(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", bool is_body_included = false, int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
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

            // The flag is sent as the string "true" or "false", not as a bool value.
            if (is_body_included == true)
                param.Add("is_body_included", "true");
            else
                param.Add("is_body_included", "false");

            if (callbackFunction == null)
                Get("/education/contents", param, callBackDefault);
            else
                Get("/education/contents", param, callbackFunction);
        }

        /// <summary>
        /// Fetches one item's details from "/education/content/details" by content id.
        /// </summary>
        public void GetContentDetailsInternal(string content_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            param.Add("content_id", content_id);

            if (callbackFunction == null)
                Get("/education/content/details", param, callBackDefault);
            else
                Get("/education/content/details", param, callbackFunction);
        }
        #endregion
    }
}
