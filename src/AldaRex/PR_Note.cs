/*
 * Models a note with a slug and an images object on top of the inherited resource fields,
 * serializes some of them to JSON, and fetches a paged list of notes. GetNotes forwards through a
 * throwaway instance to GetNotesInternal, which passes the callback to Get unchanged, null
 * included.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_Note : PR_Resource
    {        
        public string slug = "";
        
        /// <summary>
        /// Starts as an empty JObject; SetData replaces it with whatever ParseHashtable returns for
        /// images.
        /// </summary>
        public JObject images = new JObject();
        public PR_Note()
        {
        }

        public PR_Note(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);
            slug = PR_Utility.ParseString(data, "slug", false);
            images = PR_Utility.ParseHashtable(data, "images");
        }

        public string toJson()
        {
            // Only slug, title and description are written and images is left out;
            // JObject.ToString produces indented JSON.
            JObject data = new JObject();
            data["slug"] = slug;
            data["title"] = title;
            data["description"] = description;
            return data.ToString();
        }

        public static void GetNotes(string order_by, int order, int page_index, int count_per_page, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Note note = new PR_Note();
            note.GetNotesInternal(order_by, order, page_index, count_per_page, callbackFunction);
        }

        #region private methods
        public void GetNotesInternal(string order_by, int order, int page_index, int count_per_page, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("order_by", order_by);
            hashtable.Add("order", order);
            hashtable.Add("page_index", page_index);
            hashtable.Add("count_per_page", count_per_page);

            Get("/notes", hashtable, callbackFunction);
        }
        #endregion
    }
}
