/*
 * Queries essays from the education endpoints, either as a filtered, paged list or as the details
 * of one essay. The static methods create a fresh PR_Essay and hand off to the Internal methods,
 * which add the app details, append the query keys and call the inherited Get. Turning a returned
 * essay into fields is left entirely to PR_BaseContent.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_Essay : PR_BaseContent
    {
        public PR_Essay()
        {
        }

        public PR_Essay(JObject data)
        {
            // SetData is virtual, so this runs the most derived override even during construction.
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);
        }

        /// <summary>
        /// Defaults ask for the first page of ten, ordered by updated_at with order -1.
        /// </summary>
        public static void GetEssays(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Essay essay = new PR_Essay();
            essay.GetEssaysInternal(search_string, subject_id, subject_slug, order_by, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetEssayDetails(string essay_id, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Essay essay = new PR_Essay();
            essay.GetEssayDetailsInternal(essay_id, callbackFunction);
        }

        public void GetEssaysInternal(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            // Null search or subject values are still added; Hashtable accepts null values, only
            // null keys throw.
            hashtable.Add("search_string", search_string);
            hashtable.Add("subject_id", subject_id);
            hashtable.Add("subject_slug", subject_slug);
            hashtable.Add("order_by", order_by);
            hashtable.Add("order", order);
            hashtable.Add("page_index", page_index);
            hashtable.Add("count_per_page", count_per_page);

            // A missing callback is replaced by the inherited callBackDefault, so Get always
            // receives a handler.
            if (callbackFunction == null)
            {
                Get("/education/essays", hashtable, callBackDefault);
                return;
            }
            Get("/education/essays", hashtable, callbackFunction);
        }

        public void GetEssayDetailsInternal(string essay_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("essay_id", essay_id);

            if (callbackFunction == null)
            {
                Get("/education/essay/details", hashtable, callBackDefault);
                return;
            }
            Get("/education/essay/details", hashtable, callbackFunction);
        }
    }
}
