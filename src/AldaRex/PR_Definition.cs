/*
 * Holds definitions. They reuse PR_BaseContent parsing, but their description comes from the
 * "body" object instead of "description". The list and detail requests match the content ones, on
 * the "/education/definitions" paths.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_Definition : PR_BaseContent
    {
        public PR_Definition() { }

        public PR_Definition(JObject data)
        {
            SetData(data);
        }

        /// <summary>
        /// Runs the base parsing first and then replaces description and localised_description with
        /// the "mm" text from "body". A later ProcessTexts therefore converts the body text.
        /// </summary>
        public override void SetData(JObject data)
        {
            base.SetData(data);

            this.description = PR_Utility.ParseHashtable(data, "body");
            this.localised_description = PR_Utility.ParseString(this.description, "mm", false);
        }

        #region GET

        /// <summary>
        /// Defaults ask for ten definitions of page 0, ordered by updated_at with order -1.
        /// </summary>
        public static void GetDefinitions(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            PR_Definition tempObj = new PR_Definition();
            tempObj.GetDefinitionsInternal(search_string, subject_id, subject_slug, order_by, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetDefinitionDetails(string definition_id, Func<WWW, int> callbackFunction = null)
        {
            PR_Definition tempObj = new PR_Definition();
            tempObj.GetDefinitionDetailsInternal(definition_id, callbackFunction);
        }

        /// <summary>
        /// The search and subject filters are added as given, even when null or empty.
        /// </summary>
        public void GetDefinitionsInternal(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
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
                Get("/education/definitions", param, callBackDefault);
            else
                Get("/education/definitions", param, callbackFunction);
        }


        

        /// <summary>
        /// Fetches one definition from "/education/definition/details" by its id.
        /// </summary>
        public void GetDefinitionDetailsInternal(string definition_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            param.Add("definition_id", definition_id);

            if (callbackFunction == null)
                Get("/education/definition/details", param, callBackDefault);
            else
                Get("/education/definition/details", param, callbackFunction);
        }
        #endregion
    }
}
