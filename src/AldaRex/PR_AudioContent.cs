/*
 * Holds one audio item (title, lyrics, per-key audio object, group id, slug, image URL) and
 * fetches either a page of items or one item's details. SetData fills only these fields plus the
 * base fields. The subject and chapter members keep their empty default instances unless assigned
 * elsewhere. ProcessTexts converts title and lyrics for display and must run after SetData; each
 * call processes the current text again, so calling it twice processes it twice.
 */
using System;
using System.Collections;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_AudioContent : PR_Resource
    {
        public string title = "";
        public string lyrics = "";
        public string audio_group_id = "";
        public string slug = "";
        public string image_url = "";
        public JObject audios = new JObject();
        /// <summary>
        /// Start as empty instances rather than null, so callers can read their members without a
        /// null check.
        /// </summary>
        public PR_Subject subject = new PR_Subject();
        public PR_Chapter chapter = new PR_Chapter();

        public PR_AudioContent() { }

        public PR_AudioContent(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);

            title = PR_Utility.ParseString(data, "title", false);
            lyrics = PR_Utility.ParseString(data, "lyrics", false);
            audios = PR_Utility.ParseHashtable(data, "audios");
            audio_group_id = PR_Utility.ParseString(data, "audio_group_id", false);
            slug = PR_Utility.ParseString(data, "slug", false);
            image_url = PR_Utility.ParseString(data, "image_url", false);
        }

        /// <summary>
        /// Runs title and lyrics through MMText in Unicode mode, replacing the stored strings.
        /// </summary>
        public void ProcessTexts()
        {
            title = Lordatec.MMText.MMText.processText(title, Lordatec.MMText.MMText.TEXT_UNICODE, true, false);
            lyrics = Lordatec.MMText.MMText.processText(lyrics, Lordatec.MMText.MMText.TEXT_UNICODE, true, false);
        }

        #region GET

        /// <summary>
        /// Defaults request ten items of page 0, newest updated first (order -1).
        /// </summary>
        public static void GetAudioContents(string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            PR_AudioContent tempObj = new PR_AudioContent();
            tempObj.GetAudioContentsInternal(order_by, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetAudioContentDetails(string audio_content_id, Func<WWW, int> callbackFunction = null)
        {
            PR_AudioContent tempObj = new PR_AudioContent();
            tempObj.GetAudioContentDetailsInternal(audio_content_id, callbackFunction);
        }

        /// <summary>
        /// Sends the sort field, direction and paging values to "/audio_contents" exactly as given.
        /// </summary>
        public void GetAudioContentsInternal(string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            param.Add("order_by", order_by);
            param.Add("order", order);
            param.Add("page_index", page_index);
            param.Add("count_per_page", count_per_page);

            // With no callback, the response goes to the inherited callBackDefault.
            if (callbackFunction == null)
                Get("/audio_contents", param, callBackDefault);
            else
                Get("/audio_contents", param, callbackFunction);
        }

        /// <summary>
        /// Fetches one item from the singular "/audio_content" path by its id.
        /// </summary>
        public void GetAudioContentDetailsInternal(string audio_content_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            param.Add("audio_content_id", audio_content_id);

            if (callbackFunction == null)
                Get("/audio_content", param, callBackDefault);
            else
                Get("/audio_content", param, callbackFunction);
        }
        #endregion
    }
}
