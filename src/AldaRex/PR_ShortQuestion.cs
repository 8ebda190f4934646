/*
 * Queries short questions from the education endpoints, either as a paged, filtered list or as the
 * details of one question by id. Each static method creates a new instance and calls its internal
 * counterpart. That method builds query parameters on top of AddAppDetails and issues a GET. A
 * supplied callback replaces callBackDefault. The class adds no fields of its own to
 * PR_Definition.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_ShortQuestion : PR_Definition
    {
        public PR_ShortQuestion ()
        {
        }

        public PR_ShortQuestion (JObject data)
        {
            SetData (data);
        }

        /// <summary>
        /// With the defaults, this asks for page 0 with 10 items per page, ordered by updated_at
        /// with order -1, and without question bodies.
        /// </summary>
        public static void GetShortQuestions(string search_string, string subject_id, string subject_slug, 
            string order_by = "updated_at", bool is_body_included = false, int order = -1, 
            int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            PR_ShortQuestion resourceInstance = new PR_ShortQuestion ();
            resourceInstance.GetShortQuestionsInternal (search_string, subject_id, subject_slug, order_by, is_body_included, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetShortQuestionDetails(string short_question_id, Func<WWW, int> callbackFunction = null)
        {
            PR_ShortQuestion resourceInstance = new PR_ShortQuestion ();
            resourceInstance.GetShortQuestionDetailsInternal (short_question_id, callbackFunction);
        }


        public void GetShortQuestionsInternal(string search_string, string subject_id, string subject_slug, 
            string order_by = "updated_at", bool is_body_included = false, int order = -1,  
            int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            // search_string, subject_id and subject_slug are always added, even when null or
            // empty, so the caller decides which filters are meaningful.
            queryParams.Add ("search_string", search_string);
            queryParams.Add ("subject_id", subject_id);
            queryParams.Add ("subject_slug", subject_slug);
            queryParams.Add ("order_by", order_by);
            queryParams.Add ("order", order);
            queryParams.Add ("page_index", page_index);
            queryParams.Add ("count_per_page", count_per_page);
            // The flag goes in as the literal text "true" or "false" rather than as a bool, so the
            // value sent does not depend on how Get formats booleans.
            if (is_body_included)
                queryParams.Add ("is_body_included", "true");
            else
                queryParams.Add ("is_body_included", "false");
            if(callbackFunction == null)
                Get ("/education/short_questions", queryParams, callBackDefault);
            else
                Get ("/education/short_questions", queryParams, callbackFunction);
        }

        /// <summary>
        /// Sends only the app details and the question id. The reply goes to the caller's callback
        /// or else to callBackDefault.
        /// </summary>
        public void GetShortQuestionDetailsInternal(string short_question_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            queryParams.Add ("short_question_id", short_question_id);

            if(callbackFunction == null)
                Get ("/education/short_question/details", queryParams, callBackDefault);
            else
                Get ("/education/short_question/details", queryParams, callbackFunction);
        }
    }
}
