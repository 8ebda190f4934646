using Facebook.MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


namespace AldaRex
{

    public class PR_CacheManager
    {
        private int scale = 1;
        public static string strCachedCollection;

        static string fileName = GetApplicationPath() + "/engagements-caches.data";

        Hashtable profileCacheMap;

        public static bool HasDataExist(string url)
        {
            url = UrlShortener.Decode(url) + ".data";

            string finalPath = GetApplicationPath();

            

            if(IsFileExist(finalPath + "/" + url ))
            {
                return true;
            }

            return false;
        }

        public static void SaveDataToFile(string url, string data)
        {
            url = UrlShortener.Decode(url) + ".data";

            string finalPath = GetApplicationPath();

            System.IO.File.WriteAllText(finalPath + "/" + url, data );
        }

        public static string LoadDataFromFile( string url )
        {
            url = UrlShortener.Decode(url) + ".data";

            string finalPath = GetApplicationPath();

            if (IsFileExist(finalPath + "/" + url))
            {
                return System.IO.File.ReadAllText(finalPath + "/" + url , System.Text.Encoding.UTF8);
            }

            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Requested file not existed : " + finalPath + "/" + url);
            }

            return "";
            
        }

        public static void ClearData()
        {
            System.IO.File.WriteAllText(fileName, "");
        }

        public static void CacheEngagementTracking()
        {
#if !UNITY_WEBPLAYER
            fileName = GetApplicationPath() + "/engagements-caches.data";

            string strData = strCachedCollection;

            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Caching data to file : " + fileName);
            }

            using (FileStream fs = new FileStream(fileName, FileMode.Append, FileAccess.Write))
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    writer.WriteLine(strData + ",");
                    writer.Close();
                }
#endif
        }

        public static void CacheInstallTracking()
        {
            PR_Profile.InstallCaches = strCachedCollection;
        }

        public static void SyncAllAnalytics()
        {
        }

        public static void AddImageToCache( string url, Texture2D texture)
        {

            SaveTextureToFile(  texture, url);

        }

        private static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
            Color[] rpixels = result.GetPixels(0);
            float incX = ((1.0f / (float)source.width) * ((float)source.width / (float)targetWidth));
            float incY = ((1.0f / (float)source.height) * ((float)source.height / (float)targetHeight));
            for (int px = 0; px < rpixels.Length; px++)
            {
                rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth),
                    incY * ((float)Mathf.Floor(px / targetWidth)));
            }
            result.SetPixels(rpixels, 0);
            result.Apply();
            return result;
        }

        public static bool HasCachedImage(string url)
        {

#if UNITY_WEBPLAYER
            return false;
#endif
            url = UrlShortener.Decode(url) + ".png";

            string finalPath = GetApplicationPath() + "/" + url;

            if (IsFileExist(finalPath))
            {
                FileInfo info = new FileInfo(finalPath);

                if (info.Length > 1000)
                {
                    DateTime time = File.GetLastWriteTimeUtc(finalPath);

                    if ((DateTime.UtcNow.Subtract(time).TotalHours > 100))
                    {
                        return false;
                    }

                    return true;

                }
                else
                {
                    info.Delete();
                }
            }
            return false;
        }

        public static bool ClearCachedImages()
        {
            
            DirectoryInfo dir = new DirectoryInfo(GetApplicationPath());

            FileInfo[] info = dir.GetFiles("*.png");

            foreach (FileInfo f in info)
            {
                f.Delete();
            }

            return true;
            
        }

        public static bool DestroyCachedImage( string url)
        {


            if (IsFileExist(GetLocalURL(url)))
            {
                url = UrlShortener.Decode(url) + ".png";
                File.Delete(GetApplicationPath() + "/" + url);
                return true;
            }

            return false;
        }

        public static string GetLocalURL(string url)
        {
            url = UrlShortener.Decode(url) + ".png";

            return GetApplicationPath() + "/" + url;
        }

        public static Texture2D GetImageFromCache(string url)
        {
            url = UrlShortener.Decode(url) + ".png";

            string finalPath = GetApplicationPath() + "/" + url;
            Texture2D texture = null;

            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Getting image from cache : " + finalPath);
            }

            if (IsFileExist(finalPath))
            {

                byte[] textureBytes = null;

                textureBytes = File.ReadAllBytes(finalPath);

                texture = new Texture2D(0, 0, TextureFormat.RGB24, false);

                texture.LoadImage(textureBytes);

            }
            else
            {
                if (!PR_Config.bReleaseVersion)
                {
                    Debug.Log("Requested file not existed : " + finalPath);
                }
            }

            return texture;
        }


        public static void SaveTextureToFile(Texture2D texture, string url)
        {
            url = UrlShortener.Decode(url) + ".png";

            byte[] tex = texture.EncodeToPNG();
            
            string finalPath = GetApplicationPath();

            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Saving to file : " + finalPath + "/" + url);
            }
            QPickle.Loom.RunAsync(() =>
            {
                System.IO.File.WriteAllBytes(finalPath + "/" + url, tex);
            }); 
        }

        public static void SaveDataToFile(string url,string extension, byte[] bytes)
        {
            url = UrlShortener.Decode(url) + extension;

            string finalPath = GetApplicationPath();

            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Saving to file : " + finalPath + "/" + url);
            }

            QPickle.Loom.RunAsync(() =>
            {
                System.IO.File.WriteAllBytes(finalPath + "/" + url, bytes);
            });
        }

        static int CallBackCheckInternet(WWW www)
        {
            if (www.error == null)
            {
                fileName = GetApplicationPath() + "/engagements-caches.data";

                if (IsFileExist(fileName))
                {
                    Debug.Log("Trying to read the file : " + fileName);

                    string strLine;
                    StreamReader reader = new StreamReader(fileName);

                    while ((strLine = reader.ReadLine()) != null)
                    {
                        //Process each line
                        string strJson = strLine.Remove(strLine.Length - 1, 1);
                        if (!string.IsNullOrEmpty(strJson))
                        {
                            Hashtable jsonDecoded = (Hashtable)MiniJSON.jsonDecode(strJson);

                            if (jsonDecoded.ContainsKey("event_name") == true)
                            {
                            }
                        }
                        else
                        {
                            Debug.Log("Cache parsing error");
                        }
                    }

                    reader.Close();

                    System.IO.File.WriteAllText(fileName, "");
                }
                else
                {
                    Debug.Log("File doesn't exist for syncing the data.");
                }
            }
            else
            {
                Debug.Log(www.error);
            }
            return 0;
        }

        static int CallBackInstallSync(WWW www)
        {
            if (www.error == null)
            {
                if (!PR_Profile.Installed)
                {
                    PR_Config.Log("Install synced");
                    PR_Profile.Installed = true;
                    PR_Profile.InstallCaches = "";
                }
            }
            else
            {
                Debug.Log(www.error);
            }
            return 0;
        }

        public static bool IsFileExist(string filePath)
        {
           return System.IO.File.Exists(filePath);
        }

        public static string GetApplicationPath()
        {
            return Application.persistentDataPath;
        }
    }
}
