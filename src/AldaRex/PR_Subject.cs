/*
 * Holds a subject's slug, filled either through the full base SetData or, in minimum mode, with
 * the slug alone.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_Subject : PR_Resource
    {
        public string slug = "";

        public PR_Subject ()
        {

        }

        /// <summary>
        /// With bMinimum true, base.SetData is skipped, so only slug is filled and the inherited
        /// fields keep their defaults.
        /// </summary>
        public PR_Subject (JObject data, bool bMinimum = false)
        {
            if (bMinimum)
                SetDataMinimum (data);
            else
                SetData (data);
        }

        public override void SetData (JObject data)
        {
            base.SetData (data);
            slug = PR_Utility.ParseString (data, "slug", false);
        }

        public void SetDataMinimum(JObject data)
        {
            slug = PR_Utility.ParseString (data, "slug", false);
        }
    }
}
