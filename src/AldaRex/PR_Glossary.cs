/*
 * Represents a glossary entry with a word, its definition and a usage example, and runs a paged
 * text search over glossary entries. Search creates a temporary instance whose SearchInternal adds
 * the app details and query keys and calls the inherited Get, using callBackDefault when no
 * callback is given.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_Glossary : PR_Resource
    {
        public string word = "";
        public string definition = "";
        public string usage = "";

        public PR_Glossary()
        {
        }

        public PR_Glossary(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            // Base fields come first, then the three entry strings.
            base.SetData(data);
            word = PR_Utility.ParseString(data, "word", false);
            definition = PR_Utility.ParseString(data, "definition", false);
            usage = PR_Utility.ParseString(data, "usage", false);
        }

        /// <summary>
        /// Only search_string is required; the other parameters default to the first ten results
        /// ordered by updated_at with order -1.
        /// </summary>
        public static void Search(string search_string, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Glossary glossary = new PR_Glossary();
            glossary.SearchInternal(search_string, order_by, order, page_index, count_per_page, callbackFunction);
        }

        #region private methods
        public void SearchInternal(string search_string, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            // The search text is sent exactly as given, and an empty string is still added under
            // its key.
            hashtable.Add("search_string", search_string);
            hashtable.Add("order_by", order_by);
            hashtable.Add("order", order);
            hashtable.Add("page_index", page_index);
            hashtable.Add("count_per_page", count_per_page);

            if (callbackFunction == null)
            {
                Get("/education/glossaries", hashtable, callBackDefault);
                return;
            }
            Get("/education/glossaries", hashtable, callbackFunction);
        }
        #endregion
    }
}
