/*
 * Models a downloadable content item and wraps the server calls that list the catalogue, list the
 * player's own items, and add items to or remove them from the player's collection. Each static
 * entry point builds a throwaway instance only to reach the inherited AddAppDetails, Get and Post
 * helpers through the matching Internal method, so no request state is shared between calls.
 * Responses are turned into objects by SetData, which fills the fields from a JObject after the
 * base class has read its part.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_DownloadableContent : PR_Resource
    {
        public string content_id;
        public string file_name;
        public string type;
        public string secondary_type;
        public string slug;
        public string description;
        public string link;
        public string extension;
        public string content_url;
        public int version;
        public int credits;
        public int gems;
        public int coins;
        /// <summary>
        /// title, images and content_urls stay as JSON objects instead of being flattened, so
        /// callers read their keys themselves.
        /// </summary>
        public JObject title;
        public JObject images;
        public JObject content_urls;

        public PR_DownloadableContent()
        {
        }

        public PR_DownloadableContent(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            // The base call comes first so the fields PR_Resource owns are set before the keys of
            // this type are read.
            base.SetData(data);

            content_id = PR_Utility.ParseString(data, "content_id", false);
            version = PR_Utility.ParseInt(data, "version");
            file_name = PR_Utility.ParseString(data, "file_name", false);
            type = PR_Utility.ParseString(data, "type", false);
            secondary_type = PR_Utility.ParseString(data, "secondary_type", false);
            slug = PR_Utility.ParseString(data, "slug", false);
            description = PR_Utility.ParseString(data, "description", false);
            link = PR_Utility.ParseString(data, "link", false);
            extension = PR_Utility.ParseString(data, "extension", false);

            title = PR_Utility.ParseHashtable(data, "title");
            images = PR_Utility.ParseHashtable(data, "images");
            content_urls = PR_Utility.ParseHashtable(data, "content_urls");
            // Depends on content_urls being parsed on the line above: the entry keyed by the
            // current PR_Config.Platform becomes the single URL this build uses, so a response
            // that lists only other platforms leaves content_url as whatever ParseString returns
            // for a missing key.
            content_url = PR_Utility.ParseString(content_urls, PR_Config.Platform, false);

            credits = PR_Utility.ParseInt(data, "credits");
            gems = PR_Utility.ParseInt(data, "gems");
            coins = PR_Utility.ParseInt(data, "coins");
        }

        /// <summary>
        /// Parameters are forwarded unchanged, and a null callback reaches Get as null instead of
        /// being swapped for callBackDefault as the education wrappers do.
        /// </summary>
        public static void GetContents(string type, string order_by, int order, int page_index, int count_per_page, Func<WWW, int> callbackFunction = null)
        {
            PR_DownloadableContent obj = new PR_DownloadableContent();
            obj.GetContentsInternal(type, order_by, order, page_index, count_per_page, callbackFunction);
        }

        public static void MyContents(string type, string order_by, int order, int page_index, int count_per_page, Func<WWW, int> callbackFunction = null)
        {
            PR_DownloadableContent obj = new PR_DownloadableContent();
            obj.MyContentsInternal(type, order_by, order, page_index, count_per_page, callbackFunction);
        }

        public static void AddToCollection(string downloadable_content_id, Func<WWW, int> callbackFunction = null)
        {
            PR_DownloadableContent obj = new PR_DownloadableContent();
            obj.AddToCollectionInternal(downloadable_content_id, callbackFunction);
        }

        public static void RemoveFromCollection(string downloadable_content_id, Func<WWW, int> callbackFunction = null)
        {
            PR_DownloadableContent obj = new PR_DownloadableContent();
            obj.RemoveFromCollectionInternal(downloadable_content_id, callbackFunction);
        }

        #region private methods
        public void GetContentsInternal(string type, string order_by, int order, int page_index, int count_per_page, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            // Hashtable.Add throws ArgumentException on a duplicate key, so none of these names
            // may already be set by AddAppDetails.
            hashtable.Add("type", type);
            hashtable.Add("order_by", order_by);
            hashtable.Add("order", order);
            hashtable.Add("page_index", page_index);
            hashtable.Add("count_per_page", count_per_page);

            Get("/v1.1/downloadable_contents", hashtable, callbackFunction);
        }

        public void MyContentsInternal(string type, string order_by, int order, int page_index, int count_per_page, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("type", type);
            hashtable.Add("order_by", order_by);
            hashtable.Add("order", order);
            hashtable.Add("page_index", page_index);
            hashtable.Add("count_per_page", count_per_page);

            // Same query as GetContentsInternal, sent to the player-scoped path instead of the
            // versioned catalogue path.
            Get("/player/downloadable_contents", hashtable, callbackFunction);
        }

        public void AddToCollectionInternal(string downloadable_content_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("downloadable_content_id", downloadable_content_id);

            // Adding and listing share this path and differ only in request method, so changing
            // Post to Get here would turn the add into a listing.
            Post("/player/downloadable_contents", hashtable, callbackFunction);
        }

        public void RemoveFromCollectionInternal(string downloadable_content_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("downloadable_content_id", downloadable_content_id);

            // Removal has its own path and sends only the content id besides the app details.
            Post("/player/downloadable_content/remove", hashtable, callbackFunction);
        }
        #endregion
    }
}
