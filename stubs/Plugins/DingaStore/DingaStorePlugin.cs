// Stands in for the DingaStore plugin (store app and DRM): off Android no store app is installed, so the
// DRM never initialises (unlicensed) and purchases are not possible; the text tools work:
// ProcessText hands on to PR_CodeConverter (Unicode to Zawgyi), EncryptText/DecryptText use AES.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace DingaStore
{
	public static class DingaStorePlugin
	{
		public static void InitialiseDRM(string appKey, string appUDID, bool debug)
		{
			foreach (DingaStoreObject o in UnityEngine.Object.FindObjectsOfType<DingaStoreObject>())
				o.RaiseInitialisationEvent(DingaStoreEventType.Failed, "Dinga Store is not installed.");
		}

		public static bool IsDingaInitialised() { return false; }

		public static bool IsDingaInstalled() { return false; }

		public static void AddIAP(string iapID) { }	// the items live in the store app, which is not here

		public static void LaunchDingaStoreInstaller() { Debug.Log("DingaStore: the store installer is only on Android."); }

		public static void ShowToast(string message) { Debug.Log("DingaStore toast: " + message); }

		public static string ProcessText(string text) { return PR_CodeConverter.ConvertUnicodeToZawgyi(text); }

		public static string TestCall(string text) { return "DingaStore: " + text; }

		public static string EncryptText(string key, string text)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(key);
				return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text ?? ""), new byte[16]));
			}
		}

		public static string DecryptText(string key, string text)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(key);
				try { return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text ?? ""), new byte[16])); }
				catch (Exception e) when (e is FormatException || e is CryptographicException) { return ""; }
			}
		}
	}
}
