/*
 * Calls the "/combination" endpoints, each of which groups several kinds of data in one response.
 * The class holds no state; each static method creates an instance that builds the request and
 * sends it.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_Combinations : PR_Resource
    {
        public PR_Combinations() { }

        /// <summary>
        /// There is no built-in fallback handler; the callback, including null, is passed to Get as
        /// it is.
        /// </summary>
        public static void CheckApplication(int hours_difference_daily_bonus, int hours_difference_hourly_bonus, int hours_difference_daily_quest, string country_code, Func<WWW, int> callbackFunction = null)
        {
            PR_Combinations tempObj = new PR_Combinations();
            tempObj.CheckApplicationInternal(hours_difference_daily_bonus, hours_difference_hourly_bonus, hours_difference_daily_quest, country_code, callbackFunction);
        }

        public static void GetAllLeaderboards(string country_code, Func<WWW, int> callbackFunction = null)
        {
            PR_Combinations tempObj = new PR_Combinations();
            tempObj.GetAllLeaderboardsInternal(country_code, callbackFunction);
        }
        

        /// <summary>
        /// Sends the three hour offsets for the daily bonus, hourly bonus and daily quest, with the
        /// country code, unchanged.
        /// </summary>
        public void CheckApplicationInternal(int hours_difference_daily_bonus, int hours_difference_hourly_bonus, int hours_difference_daily_quest, string country_code, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            param.Add("hours_difference_daily_bonus", hours_difference_daily_bonus);
            param.Add("hours_difference_hourly_bonus", hours_difference_hourly_bonus);
            param.Add("hours_difference_daily_quest", hours_difference_daily_quest);
            param.Add("country_code", country_code);

            Get("/combination/check_application", param, callbackFunction);
        }
        

        /// <summary>
        /// Asks for the leaderboards of the given country.
        /// </summary>
        public void GetAllLeaderboardsInternal(string country_code, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);
            param.Add("country_code", country_code);
            Get("/combination/leaderboards", param, callbackFunction);
        }
    }
}
