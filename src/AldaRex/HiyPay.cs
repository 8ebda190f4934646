/*
 * Shows a carrier web payment page for the current in-app item and watches it for a result.
 * MakePayment builds a GET URL from app details, the chosen telecom and GlobalVariables.curIAP,
 * and loads it in a full-screen UniWebView on a new GameObject. After each page load the body text
 * is read through JavaScript. A success report goes to PR_IAPManager. Success, failure or the back
 * key schedule onWebviewHided three seconds later, which shows the busy indicator and destroys the
 * view.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AldaRex
{
  public class HiyPay : MonoBehaviour
  {
    static HiyPay s_Instance;
    /// <summary>
    /// Finds the scene's HiyPay on first access and caches it; if none is present it logs and
    /// returns null.
    /// </summary>
    public static HiyPay instance
    {
      get
      {
        if (s_Instance == null)
        {
          s_Instance = FindObjectOfType(typeof(HiyPay)) as HiyPay;
          if (s_Instance == null)
            Debug.Log("Could not locate an HiyPay object. \n You have to have exactly one HiyPay in the scene.");
        }
        return s_Instance;
      }
    }

    private ObscuredLong playerOldGems = 0;
    private PR_Telecom telecom;

    void OnApplicationQuit()
    {
      // Clears the cached reference so a later access searches the scene again.
      s_Instance = null;
    }


    private GameObject objWebView;
    public void MakePayment( PR_Telecom telecom )
    {
      this.telecom = telecom;

      UniWebView.SetAllowJavaScriptOpenWindow(true);
      UniWebView.SetJavaScriptEnabled(true);
      UniWebViewLogger.Instance.LogLevel = UniWebViewLogger.Level.Verbose;

      objWebView = new GameObject("UniWebView_HiyPay");
      var webView = objWebView.AddComponent<UniWebView>();

      Hashtable ht = new Hashtable();
      PR_Resource.AddAppDetails(ref ht);

      ht["settings_slug"] = PR_Config.instance.configPayments;
      // The cast truncates, e.g. a price of 1500.75 is sent as 1500.
      ht["amount"] = (int)GlobalVariables.curIAP.localised_price;
      ht["gems"] = GlobalVariables.curIAP.gems;
      ht["credits"] = GlobalVariables.curIAP.credits;
      ht["operator_code"] = telecom.operator_code;
      ht["product_name"] = GlobalVariables.curIAP.sku;
      ht["currency_code"] = 104;
      ht["merchant_parameter"] = GlobalVariables.curIAP.sku;
      ht["lang"] = telecom.lang;

      // Myanmar country code
      ht["country_code"] = "MM";

      string url = PR_Connector.instance.BuildDirectURL(JM_HttpType.GET, "https://api.gameportal.example/payment/hiypay/web", ht);
      webView.Frame = new Rect(0, 0, GlobalVariables.ScreenWidth, GlobalVariables.ScreenHeight);

      webView.Load(url);
      webView.Show();

      // Runs after every page load, so each navigation inside the view is checked, not only the
      // last page.
      webView.OnPageFinished += (view, last_statusCode, last_url) =>
      {
        view.EvaluateJavaScript("document.body.innerHTML", (payload) =>
        {
          var data = payload.data.ToLower();
          // The text is already lowercase, so the "successful" test is the one that matches, and
          // "unsuccessful" must be excluded because it contains that word.
          if ((data.Contains("Successful") || data.Contains("successful")) && !data.Contains("unsuccessful"))
          {
            Debug.Log("HiyPay Successful!");
            PR_IAPManager.instance.MakeIAPPaymentSucceed("hiypay", GlobalVariables.telecom.operator_code, GlobalVariables.curIAP.credits);
            Invoke("onWebviewHided", 3.0f);
          }
          else if (data.Contains("Failed") || data.Contains("failed"))
          {
            Debug.Log("HiyPay Failed!");
            Invoke("onWebviewHided", 3.0f);
          }
        });
      };

      webView.OnMessageReceived += (view, message) =>
      {
      };

      webView.OnKeyCodeReceived += (view, keyCode) =>
      {
        Debug.Log("OnKeyCodeReceived : " + keyCode);
        // Back key
        if (keyCode == 4)
        {
          Invoke("onWebviewHided", 3.0f);
        }
      };

      webView.OnShouldClose += WebView_OnShouldClose;
    }

    private void onWebviewHided()
    {
      Debug.Log("onWebviewHided");
      Box_BusyIndicator.instance.Show();
      // objWebView holds only the most recently created view, and destroying its GameObject
      // removes the UniWebView component with it.
      Destroy(objWebView);
    }

    bool WebView_OnShouldClose(UniWebView webView)
    {
      Debug.Log("WebView_OnShouldClose");
      onWebviewHided();
      return true;
    }

  }

}
