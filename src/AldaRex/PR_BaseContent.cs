/*
 * Serves as the shared base for the education content types and parses their common fields.
 * SetData reads index, slug, and the language-keyed title, subtitle, description, render type and
 * media objects. It accepts titles and bodies either as flat arrays or as objects keyed "en" and
 * "mm" that hold arrays. From the "mm" entries it derives the localised strings, converting title
 * and subtitle at once. The description and the Myanmar arrays wait for ProcessTexts. Derived
 * types call base.SetData first and may overwrite fields afterwards.
 */
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_BaseContent : PR_Resource
    {
        public float index;
        public string localised_subtitle;
        public string slug;
        public string author;
        public string subject_id;
        public string poem_id;
        protected Func<WWW, int> callbackMiddleware;

        /// <summary>
        /// Objects keyed by language or media kind; each starts empty, not null.
        /// </summary>
        public JObject subtitle = new JObject();
        public JObject render_type = new JObject();
        public JObject images = new JObject();
        public JObject videos = new JObject();
        public JObject audios = new JObject();

        /// <summary>
        /// After SetData, titles and bodies hold the flat arrays, or the English arrays when the
        /// data is split by language.
        /// </summary>
        public JArray titles = new JArray();
        public JArray titles_en = new JArray();
        public JArray titles_mm = new JArray();
        public JArray bodies = new JArray();
        public JArray bodies_en = new JArray();
        public JArray bodies_mm = new JArray();

        public PR_BaseContent() { }

        public PR_BaseContent(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);

            index = PR_Utility.ParseFloat(data, "index");
            slug = PR_Utility.ParseString(data, "slug", false);
            // title, description and the localised fields are inherited.
            title = PR_Utility.ParseHashtable(data, "title");
            subtitle = PR_Utility.ParseHashtable(data, "subtitle");
            description = PR_Utility.ParseHashtable(data, "description");
            render_type = PR_Utility.ParseHashtable(data, "render_type");
            images = PR_Utility.ParseHashtable(data, "images");
            videos = PR_Utility.ParseHashtable(data, "videos");
            audios = PR_Utility.ParseHashtable(data, "audios");
            titles = PR_Utility.ParseArray(data, "titles", 0);
            bodies = PR_Utility.ParseArray(data, "bodies", 0);

            // Fallback for split data. For example, {"titles":{"en":["A"],"mm":["B"]}} gives no
            // flat array, so titles_en becomes ["A"] and titles_mm becomes ["B"]. With flat arrays
            // the per-language arrays stay empty.
            if (titles.Count <= 0)
            {
                JObject titlesByLanguage = PR_Utility.ParseHashtable(data, "titles");
                JObject bodiesByLanguage = PR_Utility.ParseHashtable(data, "bodies");
                titles_en = PR_Utility.ParseArray(titlesByLanguage, "en", 0);
                titles_mm = PR_Utility.ParseArray(titlesByLanguage, "mm", 0);
                bodies_en = PR_Utility.ParseArray(bodiesByLanguage, "en", 0);
                bodies_mm = PR_Utility.ParseArray(bodiesByLanguage, "mm", 0);
                // titles and bodies now refer to the same JArray instances as the English arrays,
                // so a change to one shows in the other.
                titles = titles_en;
                bodies = bodies_en;
            }

            localised_title = PR_Utility.ParseString(title, "mm", false);
            localised_subtitle = PR_Utility.ParseString(subtitle, "mm", false);
            localised_description = PR_Utility.ParseString(description, "mm", false);

            // Only title and subtitle are converted here; description is converted in
            // ProcessTexts.
            localised_title = Lordatec.MMText.MMText.processText(localised_title, Lordatec.MMText.MMText.TEXT_UNICODE, true, false);
            localised_subtitle = Lordatec.MMText.MMText.processText(localised_subtitle, Lordatec.MMText.MMText.TEXT_UNICODE, true, false);
        }

        /// <summary>
        /// Converts the localised description and every Myanmar title and body. Each token is cast
        /// to string, and the results go into new arrays that replace titles_mm and bodies_mm. The
        /// English and flat arrays are left unchanged.
        /// </summary>
        public void ProcessTexts()
        {
            localised_description = Lordatec.MMText.MMText.processText(localised_description, Lordatec.MMText.MMText.TEXT_UNICODE, true, false);

            JArray processedBodies = new JArray();
            foreach (JToken body in bodies_mm)
            {
                string text = (string)body;
                processedBodies.Add(Lordatec.MMText.MMText.processText(text, Lordatec.MMText.MMText.TEXT_UNICODE, true, false));
            }
            bodies_mm = processedBodies;

            JArray processedTitles = new JArray();
            foreach (JToken titleToken in titles_mm)
            {
                string text = (string)titleToken;
                processedTitles.Add(Lordatec.MMText.MMText.processText(text, Lordatec.MMText.MMText.TEXT_UNICODE, true, false));
            }
            titles_mm = processedTitles;
        }
    }
}
