/*
 * Builds a Facebook share link on the configured host. This resource has no fields of its own, so
 * SetData only runs the base parsing.
 */
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_Applink : PR_Resource
    {
        public PR_Applink() { }

        public PR_Applink(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);
        }

        /// <summary>
        /// Puts the app id, app key, secret code, player access token and share id into the query.
        /// It ends with random_seed, which is half of the current UTC tick count, so each call
        /// gives a different URL.
        /// </summary>
        public static string GetShareURL(string facebook_share_id)
        {
            return PR_Config.instance.Host + "/applink/facebook_shares?app_id=" + AppID
                + "&app_key=" + AppKey
                + "&secret_code=" + PR_Config.SecretCode
                + "&access_token=" + PR_Profile.AccessToken
                + "&facebook_share_id=" + facebook_share_id
                + "&random_seed=" + (DateTime.UtcNow.Ticks / 2);
        }
    }
}
