/*
 * Holds outgoing link strings: social pages, an icon image and store pages for several mobile
 * platforms. They are public static fields, so any code can read them or overwrite them at run
 * time.
 */
using UnityEngine;

public class Config_Links
{
    public static string CompanyFBFanPage = "https://www.facebook.com/exampleeduapps";
    public static string CompanyTwitterPage = "https://twitter.com/exampleeduapps";
    public static string CompanyYoutubePage = "https://www.youtube.com/channel/YOUR_CHANNEL_ID";

    public static string Icon_Link = "https://norlator.example/game/icon.png";

    public static string AppStoreLink_iOS = "https://itunes.apple.com/us/app/grade01-myanmar/idYOUR_IOS_APP_ID?ls=1&mt=8";
    public static string AppStoreLink_Android = "http://market.android.com/details?id=com.NorlaTor.Grade01Myanmar";
    public static string AppStoreLink_WP8 = "http://www.windowsphone.com/en-us/store/app/grade01-myanmar/YOUR_WP8_APP_ID";
    public static string AppStoreLink_Blackberry = "http://appworld.blackberry.com/webstore/clientlaunch/YOUR_BLACKBERRY_APP_ID";


    /// <summary>
    /// Returns one fixed landing-page link whatever the platform; none of the per-platform fields
    /// above are read.
    /// </summary>
    public static string GetStoreLink()
    {
        string AppStoreLink  = ("https://norlator.example/game/landing_page/g01-myanmar");
        return AppStoreLink;
    }
}
