using UnityEngine;
using System.Collections;


#if !UNITY_EDITOR
using Facebook.Unity;
using System.Collections.Generic;
using System.Linq;
#elif UNITY_EDITOR
using Facebook.Unity;
using System.Linq;
#endif

using Facebook.MiniJSON;
using QPickle;

using System;
using System.Collections.Generic;

namespace AldaRex
{
    public class AldaRex : MonoBehaviour
    {
        public static AldaRex instance
        {

            get
            {

                // Instance required for the first time, we look for it
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(AldaRex)) as AldaRex;
                    if (s_Instance == null)
                    {

                        Debug.Log("Could not locate an AldaRex object. \n " +
                            "You have to have exactly one AldaRex in the scene.");

                    }


                }

                return s_Instance;
            }
        }

        void OnApplicationQuit()
        {
            s_Instance = null;
        }

        void Awake()
        {
            Loom.Initialize();

            if (!FB.IsInitialized)
            {
                FB.Init(InitCallback, OnHideUnity);
            }
            else
            {

                FB.ActivateApp();
            }
        }

        public static void LoginWithFacebook()
        {
            var perms = new List<string>() { "public_profile", "email"};
            FB.LogInWithReadPermissions(perms, AuthCallback);
        }

        public static void LogoutFromFacebook()
        {
            if (FB.IsLoggedIn)
            {
                FB.LogOut();
            }
        }

        public static bool bHasPublishPermission()
        {
            if (AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
            {
                return true;
            }

            return false;
        }

        public static void LoginWithFacebookPublishAction()
        {
            if (AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
            {
                Debug.Log("Already have publish actions");
                return;
            }

            var permission = new List<string>() { "publish_actions" };
            FB.LogInWithPublishPermissions(permission, AuthCallbackPublishing);
        }

        public static void ShareLinkOnFacebook(string strLink)
        {

            FB.ShareLink(new System.Uri(strLink), callback: callbackShareLink);
        }

        public static void ShareFeed(string strLink, string strLinkName, string strLinkCaption, string strDescription, string strPicture)
        {
            FB.FeedShare(
            string.Empty,
            new System.Uri(strLink),
            strLinkName,
            strLinkCaption,
            strDescription,
            new System.Uri(strPicture),
            string.Empty,
            callback: callbackShareFeed);
        }

        public static void InviteApp(string strAppLinkURL= "https://fb.me/YOUR_APP_LINK_ID", string strPreviewURL = "http://i.imgur.com/zkYlB.jpg")
        {
            FB.Mobile.AppInvite(new System.Uri(strAppLinkURL), new System.Uri(strPreviewURL), callbackAppInvite);
        }

        public static void GameRequests(string strAppLinkURL = "https://fb.me/YOUR_APP_LINK_ID", string strPreviewURL= "http://i.imgur.com/zkYlB.jpg")
        {
            FB.Mobile.AppInvite(new Uri(strAppLinkURL), new System.Uri(strPreviewURL), callbackAppInvite);
        }

        private static void callbackShareLink(IShareResult result)
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Debug.Log("ShareLink Error: " + result.Error);
            }
            else if (!String.IsNullOrEmpty(result.PostId))
            {
                Debug.Log(result.PostId);
            }
            else
            {
                // Share succeeded without postID
                Debug.Log("ShareLink success!");
            }
        }


        private static void callbackShareFeed(IShareResult result)
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Debug.Log("ShareLink Error: " + result.Error);

            }
            else if (!String.IsNullOrEmpty(result.PostId))
            {
                Debug.Log(result.PostId);
            }
            else
            {
                // Share succeeded without postID
                Debug.Log("ShareLink success!");
            }
        }


        private static void callbackAppInvite(IAppInviteResult result)
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Debug.Log("ShareLink Error: " + result.Error);

            }
            else
            {
                Debug.Log("Invite success");
            }
        }


        private static void AuthCallback(ILoginResult result)
        {
            if (FB.IsLoggedIn)
            {
                var aToken = AccessToken.CurrentAccessToken;

                Dictionary<string, string> formData = new Dictionary<string, string>();

                FB.API("/me?fields=name,email,location,birthday,gender,cover,age_range", HttpMethod.GET, callBackFBProfile, formData);

                Debug.Log(aToken.UserId);
            }
            else
            {
                PR_Events.FireOnCancelledLogin(true);

                Debug.Log("User cancelled login");
            }
        }

        private static void AuthCallbackPublishing(ILoginResult result)
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Debug.Log("User cancelled login");
            }
            else
            {
                Box_BusyIndicator.instance.Hide();

                PR_Events.FireUserPublishedPermissionEvent(true);
            }
        }

        private static void callBackFBProfile(IGraphResult result)
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Debug.Log("FB Profile retrival Error: " + result.Error);
            }
            else
            {
                Dictionary<string, object> jsonProfile = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(result.RawResult);

                string strID = PR_Utility.ParseString(jsonProfile, "id");
                string strName = PR_Utility.ParseString(jsonProfile, "name");
                string strEmail = PR_Utility.ParseString(jsonProfile, "email");
                string strBirthDay = PR_Utility.ParseString(jsonProfile, "birthday");
                string strGender = PR_Utility.ParseString(jsonProfile, "gender");
                Hashtable age_range = PR_Utility.ParseHashtable(jsonProfile, "age_range");
                Hashtable cover = PR_Utility.ParseHashtable(jsonProfile, "cover");
                Hashtable location = PR_Utility.ParseHashtable(jsonProfile, "location");

                int minAgeRange = PR_Utility.ParseInt(age_range, "min");

                Hashtable jsonAccData = new Hashtable();

                jsonAccData.Add("id", strID);
                jsonAccData.Add("name", strName);
                jsonAccData.Add("email", strEmail);
                jsonAccData.Add("birthday", strBirthDay);
                jsonAccData.Add("gender", strGender);
                jsonAccData.Add("age_range", age_range);
                jsonAccData.Add("minAgeRange", minAgeRange);
                jsonAccData.Add("location", location);
                jsonAccData.Add("cover", cover);

                int age = 0;
                DateTime birthday;
                if (DateTime.TryParse(strBirthDay, out birthday))
                {
                    
                    age = DateTime.UtcNow.Year - birthday.Year;
                    if (DateTime.UtcNow < birthday.AddYears(age)) age--;
                    
                    Debug.Log("Age : " + age);
                }

                jsonAccData.Add("age", age);

                PR_User currentUser = new PR_User();

                if (string.IsNullOrEmpty(strEmail))
                {
                    strEmail = strID + "@facebookmail.com";
                }

                currentUser.AuthenticateWithFacebook(strEmail, age, strID, jsonAccData.toJson(), callbackProfile);

                instance.StartCoroutine(RetrieveFriendsList());
                instance.StartCoroutine(RetrieveInvitableFriendsList());
            }
        }

        private static int callbackProfile(WWW www)
        {
            Box_BusyIndicator.instance.Hide();

            if (!string.IsNullOrEmpty(www.error) )
            {
                Box_Toast.instance.Show(www.error);
            }
            

            return 0;
        }

        static string getDataValueForKey(Dictionary<string, object> dict, string key)
        {
            object objectValue;
            if (dict.TryGetValue(key, out objectValue))
            {
                return (string)objectValue;
            }

            return "";
        }

        void InitCallback()
        {
            if (FB.IsInitialized)
            {
                // Signal an app activation App Event
                FB.ActivateApp();
            }
            else
            {
                Debug.Log("Failed to Initialize the Facebook SDK");
            }
        }



        public static IEnumerator RetrieveFriendsList()
        {
            ArrayList friendsList = new ArrayList();
            string strFriendsList = "";

            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Getting friends list");
            }

            if ((!FB.IsLoggedIn) && string.IsNullOrEmpty(AccessToken.CurrentAccessToken.TokenString))
            {
                if (!PR_Config.bReleaseVersion)
                {
                    Debug.Log("Facebook is not logged in yet.");
                }
                yield break;
            }

            string url = string.Format("https://graph.facebook.com/me/friends?access_token={0}", AccessToken.CurrentAccessToken.TokenString);

            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("https://graph.facebook.com/me/friends");
            }

            WWW www = new WWW(url);

            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                if (!PR_Config.bReleaseVersion)
                {
                    Debug.Log("Friends list retrieved");
                }

                Hashtable friendsInfo = (Hashtable)MiniJSON.jsonDecode(www.text);

                ArrayList friendsListData = PR_Utility.ParseArrayList(friendsInfo, "data");

                foreach (object obj in friendsListData)
                {
                    FBFriendProfile friendDic = new FBFriendProfile((Hashtable)obj);

                    friendsList.Add(friendDic.id);

                    strFriendsList += friendDic.id + ",";

                    if (!PR_Config.bReleaseVersion)
                    {
                        Debug.Log("New Friend list added : " + friendDic.name);
                    }
                }
                PR_Profile.FriendIDs = strFriendsList;
            }
            else
            {
                if (!PR_Config.bReleaseVersion)
                {
                    Debug.Log("Error while getting the friends list : " + www.error.ToString());
                }
            }

        }

        public static IEnumerator RetrieveInvitableFriendsList()
        {
            ArrayList friendsList = new ArrayList();
            string strFriendsList = "";

            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Getting friends list");
            }

            if ((!FB.IsLoggedIn) && string.IsNullOrEmpty(AccessToken.CurrentAccessToken.TokenString))
            {
                if (!PR_Config.bReleaseVersion)
                {
                    Debug.Log("Facebook is not logged in yet.");
                }
                yield break;
            }

            string url = string.Format("https://graph.facebook.com/me/invitable_friends?limit=200&access_token={0}", AccessToken.CurrentAccessToken.TokenString);


            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("https://graph.facebook.com/me/invitable_friends?limit=200");
            }

            WWW www = new WWW(url);

            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                if (!PR_Config.bReleaseVersion)
                {
                    Debug.Log("Invitable Friends list retrieved");
                }

                Hashtable friendsInfo = (Hashtable)MiniJSON.jsonDecode(www.text);

                ArrayList friendsListData = PR_Utility.ParseArrayList(friendsInfo, "data");

                foreach (object obj in friendsListData)
                {
                    FBFriendProfile friendDic = new FBFriendProfile((Hashtable)obj);

                    friendsList.Add(friendDic.id);

                    strFriendsList += friendDic.id + ",";
                }
                PR_Profile.InvitableFriendIDs = strFriendsList;
            }
            else
            {
                if (!PR_Config.bReleaseVersion)
                {
                    Debug.Log("Error while getting the friends list : " + www.error.ToString());
                }
            }
        }

        void OnHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }

        static AldaRex s_Instance = null;
        public static string strFriendsList = "";
    }
}
