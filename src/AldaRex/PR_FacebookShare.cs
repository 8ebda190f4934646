/*
 * Describes a shareable post with a title, description, slug, image and link, and fetches such
 * posts from the server as a paged list or as a single entry by id. Static methods make a
 * temporary instance and call the Internal methods, which combine the app details with the query
 * keys and pass them to the inherited Get along with the caller's callback or callBackDefault.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_FacebookShare : PR_Resource
    {
        /// <summary>
        /// Fields start as empty strings, so an object built with the default constructor holds no
        /// null text until SetData replaces them with whatever ParseString yields.
        /// </summary>
        public string title = "";
        public string description = "";
        public string slug = "";
        public string image_url = "";
        public string url = "";

        public PR_FacebookShare()
        {
        }

        public PR_FacebookShare(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            // Base fields are parsed first, then the five string keys of this type.
            base.SetData(data);
            title = PR_Utility.ParseString(data, "title", false);
            description = PR_Utility.ParseString(data, "description", false);
            slug = PR_Utility.ParseString(data, "slug", false);
            image_url = PR_Utility.ParseString(data, "image_url", false);
            url = PR_Utility.ParseString(data, "url", false);
        }

        /// <summary>
        /// Called with no arguments, this asks for page 0 with ten items, ordered by updated_at
        /// with order -1.
        /// </summary>
        public static void GetFacebookShares(string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, System.Func<WWW, int> callbackFunction = null)
        {
            PR_FacebookShare facebookShare = new PR_FacebookShare();
            facebookShare.GetFacebookSharesInternal(order_by, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetFacebookShareDetails(string facebook_share_id, System.Func<WWW, int> callbackFunction = null)
        {
            PR_FacebookShare facebookShare = new PR_FacebookShare();
            facebookShare.GetFacebookShareDetailsInternal(facebook_share_id, callbackFunction);
        }

        #region private methods
        public void GetFacebookSharesInternal(string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("order_by", order_by);
            hashtable.Add("order", order);
            hashtable.Add("page_index", page_index);
            hashtable.Add("count_per_page", count_per_page);

            if (callbackFunction == null)
            {
                Get("/facebook_shares", hashtable, callBackDefault);
                return;
            }
            Get("/facebook_shares", hashtable, callbackFunction);
        }

        public void GetFacebookShareDetailsInternal(string facebook_share_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            // The id travels as the facebook_share_id query key on the singular path, as opposed
            // to the plural list path.
            hashtable.Add("facebook_share_id", facebook_share_id);

            if (callbackFunction == null)
            {
                Get("/facebook_share", hashtable, callBackDefault);
                return;
            }
            Get("/facebook_share", hashtable, callbackFunction);
        }
        #endregion
    }
}
