/*
 * Formats integer amounts as short strings with a K or M suffix, through extension methods on int,
 * long and the anti-cheat obscured types. It also builds a profile icon URL from player image
 * data, with Facebook picture fallbacks.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using AldaRex;

public static class MyUtility
{
    /// <summary>
    /// Each overload converts its value to long and forwards it to GetShortCurrency.
    /// </summary>
    public static string toShortCurrency(this int longValue, bool bCheckThousand = true)
    {
        return GetShortCurrency(longValue, bCheckThousand);
    }

    public static string toShortCurrency(this ObscuredInt longValue, bool bCheckThousand = true)
    {
        return GetShortCurrency(longValue, bCheckThousand);
    }

    public static string toShortCurrency(this ObscuredLong longValue, bool bCheckThousand = true)
    {
        return GetShortCurrency(longValue, bCheckThousand);
    }

    public static string toShortCurrency(this long longValue, bool bCheckThousand = true)
    {
        return GetShortCurrency(longValue, bCheckThousand);
    }

    static string GetShortCurrency(long longValue, bool bCheckThousand = true)
    {
        // Zero returns the fixed string "0000" and is not formatted.
        if (longValue == 0) {
			return "0000";
		}

		bool bMillion = false;
		bool bThousand = false;
		string shortMetricWord = "";

        // Millions are tested first, and thousands only when bCheckThousand is true. For example,
        // 1500 gives "1.5K", or "1500" with the check off, and 2345678 gives "2.35M".
        if (longValue > 999999 || longValue < -999999) {
            bMillion = true;
            shortMetricWord = "M";
        }
        else if (bCheckThousand) {
            if (longValue > 999 || longValue < -999) {
                bThousand = true;
                shortMetricWord = "K";
            }
        }

		float convertedNum = 0;
		if(bMillion) {
			convertedNum = longValue / 1000000f;
		}
		else if(bThousand) {
			convertedNum = longValue / 1000f;
        }
		else {
			convertedNum = longValue;
        }

        // "#.##" drops trailing zeros and keeps at most two decimals, so 2000 becomes "2K".
        return convertedNum.ToString("#.##") + shortMetricWord;
    }

    public static string ProfileIconURL()
    {
        // Prefers the Player's profile_icon_url_100 image, then a Facebook Graph picture URL when
        // fb_id is set, then the User's image. It returns an empty string when none applies.
        string icon_url = PR_Utility.ParseString(GlobalVariables.Player.images, "profile_icon_url_100", false);
        string icon_url_2 = PR_Utility.ParseString(GlobalVariables.User.images, "profile_icon_url_100", false);

        if (icon_url == "" && GlobalVariables.Player.fb_id != "")
            icon_url = string.Format("https://graph.facebook.com/{0}/picture?type={1}", GlobalVariables.Player.fb_id, "large");
        else if (icon_url == "" && icon_url_2 != "")
            icon_url = icon_url_2;

        return icon_url;
    }

    public static string ProfileIconURL(PR_Player player)
    {
        // Same lookup for a given player, without the User fallback; a null player yields an empty
        // string.
        if (player == null)
            return "";

        string icon_url = PR_Utility.ParseString(player.images, "profile_icon_url_100", false);

        if (icon_url == "" && player.fb_id != "")
            icon_url = string.Format("https://graph.facebook.com/{0}/picture?type={1}", player.fb_id, "large");

        return icon_url;
    }
}
