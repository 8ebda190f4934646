/*
 * Serializable bundle of server app settings: three strings and an integer credit amount.
 */
using UnityEngine;
using Facebook.MiniJSON;

namespace AldaRex
{
	/// <summary>
	/// Server config.
	/// </summary>
    [System.Serializable]
    public class ServerConfig
    {
        public string AppName = "app_name";
		public string AppID = "1";
		public string AppKey = "app_key";
		public int BonusCredits = 500;
    }
}
