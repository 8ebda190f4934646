using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

#if !UNITY_EDITOR
using System;
#endif

using Antares.QRCode;
using Facebook.MiniJSON;

namespace AldaRex
{
    public class ProviderItem : PoolObject
    {
        public UI_Button btnItem;
        public UI_Image imgIcon;
        public FontSelector txtTitle;
        public FontSelector txtDescription;
        public LayoutElement layoutElement;

        PR_Telecom telecom;
        PR_IAP curIAP = null;
        GameObject webViewGameObject;

        bool bIsBuying = false;

        TelecomType buyingTelecomType = TelecomType.MPT;
        protected override void Started()
        {
            base.Started ();

            this.btnItem.AddEventListener( this.gameObject, "onItemClicked", "onSelectionChanged" );
        }

        public void Initialise(PR_Telecom telecom )
        {
            this.telecom = telecom;
            this.txtTitle.SetText(PR_Utility.EncodeString(telecom.localised_title));
            this.txtDescription.SetText(PR_Utility.EncodeString(telecom.localised_description));
            string appended_image_url =  telecom.icon_url;
            this.imgIcon.LoadImage( appended_image_url, false );
        }

        void onItemClicked()
        {
            GlobalVariables.telecom = this.telecom;

            switch( telecom.type.ToLower() )
            {
                case "belverex_subscription":
                bIsBuying = true;
                    buyingTelecomType = TelecomType.Belverex;
                    Box_SubscriptionRules.instance.Show(buyingTelecomType);
                break;
              case  "easypoints":
                    Box_PaymentProviders.instance.Hide();
                    Box_Easypoint.instance.Show();
                    break;
              case "kbzpay":
                    Box_PaymentProviders.instance.Hide();
                    Box_KBZPay.instance.Show();
                    break;
                case "cbpay":
                    {
                        Box_PaymentProviders.instance.Hide();
                        Box_CBPay.instance.Show();
                        break;
                    }
                case "wavemoney":
                    {
                        Box_PaymentProviders.instance.Hide();
                        Box_WavePay.instance.Show();
                        break;
                    }

                default:
                    {
                        Box_PaymentProviders.instance.Hide();
                        Box_Shop.instance.Show();
                        break;
                    }
            }

	     }

        void ProcessSubscriptionPayment(string ph_no)
        {
            if(string.IsNullOrEmpty(ph_no))
            {
                Box_Toast.instance.Show("ID_InvalidPhoneNumber", true);
                return;
            }

#if UNITY_ANDROID
            UniWebView.SetAllowJavaScriptOpenWindow(true);
            UniWebView.SetJavaScriptEnabled(true);
            UniWebViewLogger.Instance.LogLevel = UniWebViewLogger.Level.Verbose;

            webViewGameObject = new GameObject("UniWebView");
            UniWebView webView = webViewGameObject.AddComponent<UniWebView>();

            webView.Frame = new Rect(0, 0, GlobalVariables.ScreenWidth, GlobalVariables.ScreenHeight);

            webView.Load(string.Format("https://subscriptions.example/account_kit/club?phone_no={0}&ph_no={1}", ph_no, ph_no));
            webView.Show();
            webView.OnPageFinished += (view, lastStatusCode, lastURL) => {
                Debug.Log("Webview page finished!");
            };

            webView.OnMessageReceived += (view, message) => {
                Debug.Log(message.RawMessage);

                if(message.RawMessage.Contains("https://api.gameplatform.example/payment/ywarpay/callback_notification"))
                {
                    Box_Toast.instance.Show("Successful!");
                    webView.Hide(true, UniWebViewTransitionEdge.Bottom, 0.4f, onWebviewHided);
                }
            };

            webView.OnKeyCodeReceived += (view, keyCode) => {
                if (keyCode == 4)
                {
                    webView.Hide(true, UniWebViewTransitionEdge.Bottom, 0.4f, onWebviewHided);
                }
            };

            webView.OnShouldClose += WebView_OnShouldClose;
#endif

        }

        void onWebviewHided()
        {
            webViewGameObject = null;
            Debug.Log("Refreshing user data!");
            Box_BusyIndicator.instance.Show();
            PR_User.RefreshUserData(callBackRefreshUser);
        }

#if UNITY_ANDROID
        bool WebView_OnShouldClose(UniWebView webView)
        {
            Debug.Log("Refreshing user data!");
            Box_BusyIndicator.instance.Show();

            PR_User.RefreshUserData(callBackRefreshUser);

            return true;
        }
#endif

        protected int callBackRefreshUser(WWW www)
        {
            Box_BusyIndicator.instance.Hide();

            if (string.IsNullOrEmpty(www.error))
            {
                int iStatusCode = -1;

                PR_Resource.LoadJData(www.text, out iStatusCode);

            }
            else
            {
                Box_Toast.instance.Show(www.error);
            }
            return 0;
        }

        protected int callbackSubscribe(WWW www)
        {
            Box_BusyIndicator.instance.Hide();

            if (string.IsNullOrEmpty(www.error))
            {
                int iStatusCode = -1;

                PR_Resource.LoadData(www.text, out iStatusCode);

                if (iStatusCode == 200)
                {
                    Box_Toast.instance.Show("Successful");
                }
                else
                {
                    Box_Toast.instance.Show(PR_Resource.LoadMessage(www.text));
                }
            }
            else
            {
                Box_Toast.instance.Show(www.error);
            }
            return 0;
        }
    }
}
