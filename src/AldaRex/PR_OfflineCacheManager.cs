/*
 * Keeps data on disk under the app's persistent data path in two forms. The first is a line-based
 * offline queue kept in four fixed .data files. The second is whole-response files named from a
 * decoded URL. AddToOfflineCache appends one record per line on a background task, skipping
 * records already present. Later, SyncAllOfflineCaches posts every analytics_event record and
 * empties each file, but only when the user is logged in and online. The static filePath field is
 * shared by ClearData and the sync callback.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    /// <summary>
    /// Singleton looked up lazily in the scene and reset on quit.
    /// </summary>
    public class PR_OfflineCacheManager : MonoBehaviour
    {
        private static PR_OfflineCacheManager s_Instance = null;

        public static PR_OfflineCacheManager instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(PR_OfflineCacheManager)) as PR_OfflineCacheManager;
                    if (s_Instance == null)
                        print("Could not locate an PR_OfflineCacheManager object. \n You have to have exactly one PR_OfflineCacheManager in the scene.");
                }

                return s_Instance;
            }
        }

        void OnApplicationQuit()
        {
            s_Instance = null;
        }

        /// <summary>
        /// The queue files. ClearData and the sync loop walk this list, so a new queue file must be
        /// added here to be emptied or synced.
        /// </summary>
        public string[] fileNames = { "level-caches.data", "event-caches.data", "ads-caches.data", "player-key-value-caches.data" };

        /// <summary>
        /// Truncates each queue file to empty and creates any that are missing. It needs a scene
        /// instance because the file list is an instance field.
        /// </summary>
        public static void ClearData()
        {
            foreach (string fileName in instance.fileNames)
            {
                filePath = GetApplicationPath() + "/" + fileName;

                File.WriteAllText(filePath, "");
            }
        }

        /// <summary>
        /// The path is built first; the read and write then run through QPickle.Loom.RunAsync, so
        /// the caller does not wait for them.
        /// </summary>
        public static void AddToOfflineCache(string fileName, string strData)
        {
            string filePath = GetApplicationPath() + "/" + fileName;

            QPickle.Loom.RunAsync(() =>
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log("Caching data to file : " + filePath);

                if (IsFileExist(filePath))
                {
                    Debug.Log("File Already exist " + filePath);
                    StreamReader theReader = new StreamReader(filePath);
                    string line;
                    using (theReader)
                    {
                        while ((line = theReader.ReadLine()) != null)
                        {
                            //read line from file and strip the trailing comma
                            string mline = line.Remove(line.Length - 1, 1);

                            // Each line is compared without its trailing comma. The match is a
                            // substring test, so a new record found anywhere inside a stored line
                            // counts as already cached, and the method returns without writing.
                            if (!string.IsNullOrEmpty(mline))
                            {
                                if (mline.Contains(strData))
                                {
                                    Debug.Log("Field already in there! " + mline + " : " + strData);
                                    return;
                                }
                            }
                        }
                        theReader.Close();
                    }
                }


                Debug.Log("Writing new field! " + strData);
                using (var stream = new FileStream(filePath, FileMode.Append, FileAccess.Write))
                using (var writer = new StreamWriter(stream))
                {
                    // Each record is written as one line ending in a comma, which readers strip
                    // before use.
                    writer.WriteLine(strData + ",");
                    writer.Close();
                }
            });
        }

        /// <summary>
        /// Runs only when the profile is flagged for sync and the user is logged in. The internet
        /// check then decides whether queued records are sent.
        /// </summary>
        public void SyncAllOfflineCaches()
        {
            if (PlayerProfile.NeedSync && PR_User.LoggedIn)
            {
                Box_BusyIndicator.instance.Show();

                PR_Resource.CheckInternetConnection(CallBackSyncOfflineCachesCheckInternet);
            }
        }

        /// <summary>
        /// When online, each queue file is read line by line. Only records whose cache_type is
        /// analytics_event are posted, with their data field decoded into a Hashtable; other types
        /// are not posted. Every listed file is then emptied, whether or not it was sent, which
        /// also creates missing ones. The busy indicator is hidden whether or not the device was
        /// online.
        /// </summary>
        virtual protected int CallBackSyncOfflineCachesCheckInternet(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                foreach (string fileName in fileNames)
                {
                    filePath = GetApplicationPath() + "/" + fileName;

                    if (IsFileExist(filePath))
                    {
                        StreamReader theReader = new StreamReader(filePath);
                        string line;
                        using (theReader)
                        {
                            while ((line = theReader.ReadLine()) != null)
                            {
                                //read line from file and strip the trailing comma
                                string mline = line.Remove(line.Length - 1, 1);

                                if (!string.IsNullOrEmpty(mline))
                                {
                                    JObject parseHolder = JObject.Parse(mline);

                                    string cache_type = PR_Utility.ParseString(parseHolder, "cache_type", false);
                                    if (cache_type == "analytics_event")
                                        PR_Resource.Post("/analytics/events", (Hashtable)MiniJSON.jsonDecode(parseHolder["data"].ToString()));
                                }
                                else
                                    Debug.Log("Cache parsing error");
                            }

                            theReader.Close();
                        }
                    }

                    File.WriteAllText(filePath, "");
                }
            }
            else
            {
                Debug.Log("No internet connection!");
            }
            Box_BusyIndicator.instance.Hide();
            return 0;
        }

        private Hashtable profileCacheMap;

        virtual protected int callbackPlayerScores(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                int resultCode = -1;

                PR_Resource.LoadDataArray(www.text, out resultCode);
            }
            return 0;
        }

        /// <summary>
        /// Maps a URL key to a file name with UrlShortener.Decode plus ".data". SaveDataToFile and
        /// LoadDataFromFile use the same mapping, so all three address the same file.
        /// </summary>
        public static bool HasDataExist(string url)
        {
            url = UrlShortener.Decode(url) + ".data";

            if (IsFileExist(GetApplicationPath() + "/" + url))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Overwrites any earlier content stored for the same URL.
        /// </summary>
        public static void SaveDataToFile(string url, string data)
        {
            url = UrlShortener.Decode(url) + ".data";

            File.WriteAllText(GetApplicationPath() + "/" + url, data);
        }

        /// <summary>
        /// Reads the file as UTF-8. A missing file returns an empty string and, outside release
        /// builds, logs the path.
        /// </summary>
        public static string LoadDataFromFile(string url)
        {
            url = UrlShortener.Decode(url) + ".data";

            string filePath = GetApplicationPath() + "/" + url;

            if (IsFileExist(filePath))
            {
                return File.ReadAllText(filePath, System.Text.Encoding.UTF8);
            }
            else
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log("Requested file not existed : " + filePath);

                return "";
            }
        }

        public static bool IsFileExist(string filePath) { return File.Exists(filePath); }
        public static string GetApplicationPath() { return Application.persistentDataPath; }
        static string filePath = "";

        int scale = 1;
    }
}
