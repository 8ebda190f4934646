/*
 * Groups a campaign's four string settings into one serializable object that Unity can store as a
 * unit.
 */
using UnityEngine;
using Facebook.MiniJSON;

namespace AldaRex
{
    [System.Serializable]
    public class CampaignConfig
    {
		public string MongoID = "campaign_mongo_id";
		public string ID = "campaign_id";
		public string Key = "campaign_key";
		public string Secret = "campaign_secret";
    }
}
