/*
 * Represents a quiz question parsed from server JSON and fetches question lists and details.
 * SetData runs the base parsing for id, dates and localised title, then reads the answer fields,
 * the ids, and the nested subject and chapter. ProcessTexts is a separate step the caller runs to
 * convert the four text fields. The static Get helpers send GET requests with app credentials and
 * fall back to callBackDefault when no callback is given.
 */
using System;

using Newtonsoft.Json.Linq;
using System.Collections;

using UnityEngine;
using JWT.Algorithms;
using JWT.Builder;


namespace AldaRex
{
    public class PR_Question : PR_Resource
    {
        public String title = "";
        public String answer = "";
        public String correct_answer = "";
        public String possible_answers = "";


        public String subject_id = "";
        public String chapter_id = "";
        public String question_type_id = "";

        public PR_Subject subject = new PR_Subject();
        public PR_Chapter chapter = new PR_Chapter();

        public PR_Question() { }

        public PR_Question(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            // The string title here hides the base JObject title. base.SetData therefore still
            // fills localised_title from the JObject, while the line below stores the raw title
            // value in this class's own field.
            base.SetData(data);

            this.title = PR_Utility.ParseString(data, "title", false);
            this.answer = PR_Utility.ParseString(data, "answer", false);
            this.correct_answer = PR_Utility.ParseString(data, "correct_answer", false);
            this.possible_answers = PR_Utility.ParseString(data, "possible_answers", false);
            this.subject_id = PR_Utility.ParseString(data, "subject_id", false);
            this.chapter_id = PR_Utility.ParseString(data, "chapter_id", false);
            this.question_type_id = PR_Utility.ParseString(data, "question_type_id", false);

            // subject and chapter are always replaced with new objects, even when those keys are
            // absent from data.
            this.subject = new PR_Subject(PR_Utility.ParseHashtable(data, "subject"), true);
            this.chapter = new PR_Chapter(PR_Utility.ParseHashtable(data, "chapter"), true);


        }

        /// <summary>
        /// Not called by SetData. The caller decides when title, answer, correct_answer and
        /// possible_answers are converted with MMText.processText.
        /// </summary>
        public void ProcessTexts()
        {
            this.title = Lordatec.MMText.MMText.processText(this.title, Lordatec.MMText.MMText.TEXT_UNICODE,true,true);
            this.answer = Lordatec.MMText.MMText.processText(this.answer, Lordatec.MMText.MMText.TEXT_UNICODE,true,true);
            this.correct_answer = Lordatec.MMText.MMText.processText(this.correct_answer, Lordatec.MMText.MMText.TEXT_UNICODE,true,true);
            this.possible_answers = Lordatec.MMText.MMText.processText(this.possible_answers, Lordatec.MMText.MMText.TEXT_UNICODE,true,true);
        }

        /// <summary>
        /// Defaults sort by updated_at with order -1, page 0, 10 per page, and bodies excluded.
        /// </summary>
        public static void GetQuestions(String search_string, String subject_id, String subject_slug, String order_by = "updated_at", bool is_body_included= false, int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            PR_Question question = new PR_Question();
            question.GetQuestionsInternal(search_string, subject_id, subject_slug, order_by, is_body_included, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetQuestionDetails(String question_id,  Func<WWW, int> callbackFunction = null)
        {
            PR_Question question = new PR_Question();
            question.GetQuestionDetailsInternal(question_id, callbackFunction);
        }


        public void GetQuestionsInternal(String search_string,String subject_id, String subject_slug,String order_by = "updated_at", bool is_body_included = false, int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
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
            // The flag is sent as the string "true" or "false" rather than as a bool.
            if(is_body_included)
                data.Add("is_body_included", "true");
            else
                data.Add("is_body_included", "false");
            if (callbackFunction == null)
            {
                PR_Resource.Get("/education/questions", data, callBackDefault);
                return;
            }

            PR_Resource.Get("/education/questions", data, callbackFunction);

        }

        public void GetQuestionDetailsInternal(String question_id,   Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();
            PR_Resource.AddAppDetails(ref data);
            data.Add("question_id", question_id);
            if (callbackFunction == null)
            {
                PR_Resource.Get("/education/question/details", data, callBackDefault);
                return;
            }

            PR_Resource.Get("/education/question/details", data, callbackFunction);

        }
    }
}
