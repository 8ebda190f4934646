/*
 * Completes purchases made outside the store: carrier phone-bill payments started by dialling a
 * code, direct carrier billing, and granting the bought item. Each phone-bill method checks the
 * call permission, clamps the amount, records the carrier in cur_telecom, registers the pending
 * payment with PR_PhoneBillPayment and then dials. Direct billing sends the payment to the server,
 * and on a 200 response calls MakeIAPPaymentSucceed. That method grants coins, gems or
 * subscription days for GlobalVariables.curIAP and reports the sale. callbackUpdateCredits then
 * shows a congratulation message for the item type, or an error box.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    /// <summary>
    /// Scene singleton. The getter searches the scene for a PR_IAPManager on first use and caches
    /// it; if none exists it prints a warning and returns null.
    /// </summary>
    public class PR_IAPManager : MonoBehaviour
    {
        private static PR_IAPManager s_Instance = null;

        public static PR_IAPManager instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(PR_IAPManager)) as PR_IAPManager;
                    if (s_Instance == null)
                        print("Could not locate an PR_IAPManager object. \n You have to have exactly one PR_IAPManager in the scene.");
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// Clears the cached reference on quit, so a later lookup searches the scene again instead
        /// of reusing a destroyed object.
        /// </summary>
        void OnApplicationQuit()
        {
            s_Instance = null;
        }

        // Use this for initialization
        void Start()
        {

        }

        string googlePublicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

        public void InitialiseIAP()
        {
        }

        protected virtual void InitializePurchasing()
        {
        }

        private bool IsInitialized()
        {
            return true;
        }

        public void RestorePurchases()
        {
        }

        /// <summary>
        /// Only the item's playstore_id is used; requestCode is not read here.
        /// </summary>
        public void PurchaseIAP(PR_IAP item, int requestCode)
        {
            string productId = "";
            
            productId = item.playstore_id;
            PurchaseIAP(productId);
        }

        public void PurchaseIAP(string productId)
        {
        }

        /// <summary>
        /// Dialling needs call permission. Without it, the busy indicator is hidden and nothing is
        /// recorded or dialled.
        /// </summary>
        public static void UseOoredooPhoneBill(string strReceiverNo, int amount)
        {
            if (!PermissionsManager.instance.CanCallPhone())
            {
                Box_BusyIndicator.instance.Hide();
                return;
            }

            // Clamps the amount to the range 500 to 10000 before it goes into the dialled code;
            // for example, 20000 becomes 10000 and 100 becomes 500.
            amount = Math.Max(500, Math.Min(10000, amount));
            string strAmount = amount.ToString();
            string hash = WWW.EscapeURL("#");

            // cur_telecom is static and shared by all the payment methods. MakeIAPPaymentSucceed
            // reads it later to tag coin purchases in analytics, so the carrier chosen last is the
            // one recorded.
            cur_telecom = "ooredoo_bill";
            Box_WaitingSMS.instance.Show();

            PR_IAP iap = GlobalVariables.curIAP;
            // The pending payment is registered before dialling, with the item's price cut to an
            // int and its reward amounts. This method passes 0 for money_points and tickets, where
            // the other carrier methods pass the item's values.
            PR_PhoneBillPayment.StartPayment((int)iap.localised_price, "ooredoo", GlobalVariables.User.ph_ooredoo, iap.gems, iap.credits, 0, 0, null);
            // In this code the amount comes before the receiver number; the next method puts the
            // receiver first.
            PR_NativeWrapper.CallPhone(string.Format("*155*{0}*{1}{2}", strAmount, strReceiverNo, hash), true);
        }

        /// <summary>
        /// Same flow as the method above, but the dialled code has the receiver number first and
        /// the amount second.
        /// </summary>
        public static void UseBelverexPhoneBill(string strReceiverNo, int amount)
        {
            if (!PermissionsManager.instance.CanCallPhone())
            {
                Box_BusyIndicator.instance.Hide();
                return;
            }

            amount = Math.Max(500, Math.Min(10000, amount));
            string strAmount = amount.ToString();
            string hash = WWW.EscapeURL("#");

            cur_telecom = "belverex_bill";
            Box_WaitingSMS.instance.Show();

            PR_IAP iap = GlobalVariables.curIAP;
            PR_PhoneBillPayment.StartPayment((int)iap.localised_price, "belverex", GlobalVariables.User.ph_belverex, iap.gems, iap.credits, iap.money_points, iap.tickets, null);
            PR_NativeWrapper.CallPhone(string.Format("*979*4*1*{0}*{1}{2}", strReceiverNo, strAmount, hash), true);
        }

        public static void UseMPTPhoneBill(string strReceiverNo, int amount)
        {
            if (!PermissionsManager.instance.CanCallPhone())
            {
                Box_BusyIndicator.instance.Hide();
                return;
            }

            amount = Math.Max(500, Math.Min(10000, amount));
            string strAmount = amount.ToString();
            string hash = WWW.EscapeURL("#");

            // Store transaction type
            cur_telecom = "mpt_bill";
            Box_WaitingSMS.instance.Show();

            PR_IAP iap = GlobalVariables.curIAP;
            PR_PhoneBillPayment.StartPayment((int)iap.localised_price, "mpt", GlobalVariables.User.ph_mpt, iap.gems, iap.credits, iap.money_points, iap.tickets, null);
            PR_NativeWrapper.CallPhone(string.Format("*223*{0}*{1}{2}", strAmount, strReceiverNo, hash), true);
        }

        public static void UseMyTelPhoneBill(string strReceiverNo, int amount)
        {
            if (!PermissionsManager.instance.CanCallPhone())
            {
                Box_BusyIndicator.instance.Hide();
                return;
            }

            amount = Math.Max(500, Math.Min(10000, amount));
            string strAmount = amount.ToString();
            string hash = WWW.EscapeURL("#");

            // Store transaction type
            cur_telecom = "mytel_bill";
            Box_WaitingSMS.instance.Show();

            PR_IAP iap = GlobalVariables.curIAP;
            PR_PhoneBillPayment.StartPayment((int)iap.localised_price, "mytel", GlobalVariables.User.ph_mytel, iap.gems, iap.credits, iap.money_points, iap.tickets, null);
            PR_NativeWrapper.CallPhone(string.Format("*544*{0}*{1}{2}", strAmount, strReceiverNo, hash), true);
        }

        private static string cur_telecom = "";
        /// <summary>
        /// Shows the busy indicator, which callbackDirectPayment hides on every outcome. A leading
        /// 0 is dropped from the number before the product code, number and price are sent; for
        /// example, "0123" becomes "123".
        /// </summary>
        public static void UseBelverexDirectCharging(string phoneNum)
        {
            Box_BusyIndicator.instance.Show();

            if (phoneNum[0] == '0') phoneNum = phoneNum.Remove(0, 1);

            PR_Payment.MakeBelverexDirectBillingPayment(GlobalVariables.curIAP.belverex_product_code, phoneNum, GlobalVariables.curIAP.localised_price.ToString(), callbackDirectPayment);
        }

        /// <summary>
        /// Success needs both no network error and a 200 result code; the grant then runs through
        /// the singleton instance. A non-200 result shows the raw response body, and a network
        /// failure shows the localised connection-error message.
        /// </summary>
        static int callbackDirectPayment(WWW www)
        {
            Box_BusyIndicator.instance.Hide();

            if (string.IsNullOrEmpty(www.error))
            {
                int resultCode = -1;
                PR_Resource.LoadData(www.text, out resultCode);
                if (resultCode == 200)
                {
                    instance.MakeIAPPaymentSucceed("belverex", "belverex_billing");
                }
                else
                {
                    Box_Message.instance.Show(null, "Error", www.text, MessageBoxType.OK);
                }
            }
            else
            {
                Box_Message.instance.Show(null, "ID_Error", "ID_ConnectionError", MessageBoxType.OK, 1, true);
            }
            return 0;
        }

        /// <summary>
        /// An actual_amount of -1 means the full amount, and any value at or above the item's
        /// credits is capped to it. For example, with credits of 100, both -1 and 150 give 100,
        /// while 40 stays 40. Nothing happens when no IAP is selected.
        /// </summary>
        public virtual void MakeIAPPaymentSucceed(string source, string source_type, int actual_amount = -1)
        {
            if (GlobalVariables.curIAP != null)
            {
                if (actual_amount == -1 || actual_amount >= GlobalVariables.curIAP.credits) actual_amount = GlobalVariables.curIAP.credits;
                // Each handled type shows the busy indicator and sends a grant request that
                // callbackUpdateCredits answers. vip and subscription both extend the
                // education_club subscription by actual_amount days. An unknown iap_type grants
                // nothing but still reaches the sale report.
                switch (GlobalVariables.curIAP.iap_type)
                {
                    case "coin":
                        Box_BusyIndicator.instance.Show();
                        // Analytics records the item's full credits, not actual_amount, tagged
                        // with the carrier stored in cur_telecom.
                        AnalyticsManager.instance.AddCoinBought(GlobalVariables.curIAP.credits, cur_telecom);
                        PR_PlayerBase.AddCredits(actual_amount, source, "coins", callbackUpdateCredits);
                        break;
                    case "gem":
                        Box_BusyIndicator.instance.Show();
                        PR_PlayerBase.AddGems(actual_amount, source, "coins", callbackUpdateCredits);
                        break;
                    case "vip":
                        Box_BusyIndicator.instance.Show();
                        PR_User.ExtendSubscriptionDays("education_club", actual_amount, source, source_type, callbackUpdateCredits);
                        break;
                    case "subscription":
                        Box_BusyIndicator.instance.Show();
                        PR_User.ExtendSubscriptionDays("education_club", actual_amount, source, source_type, callbackUpdateCredits);
                        break;
                }
                //Sale reporting
                if (source_type != "belverex_billing" && source_type != "topup_card" && source != "hiypay")
                    PR_Sale.AddSaleRecord(GlobalVariables.curIAP.toJSON(), source, source_type);
            }
        }

        /// <summary>
        /// On a 200 result the award message is shown. Otherwise the response body, or a connection
        /// error, appears in a message box with this object as owner.
        /// </summary>
        int callbackUpdateCredits(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                int resultCode = -1;
                PR_Resource.LoadData(www.text, out resultCode);
                if (resultCode == 200)
                {
                    ShowAwardMessage();
                }
                else
                {
                    Box_Message.instance.Show(gameObject, "Error", www.text, MessageBoxType.OK);
                }
            }
            else
            {
                Box_BusyIndicator.instance.Hide();
                Box_Message.instance.Show(gameObject, "ID_Error", "ID_ConnectionError", MessageBoxType.OK, 1, true);
            }

            return 0;
        }

        /// <summary>
        /// The message is chosen by iap_type and fills the localised template with curIAP.credits.
        /// If curIAP is null, the empty type matches no case and nothing is shown.
        /// </summary>
        void ShowAwardMessage()
        {
            string iap_type = "";
            if (GlobalVariables.curIAP != null)
                iap_type = GlobalVariables.curIAP.iap_type;
            switch (iap_type)
            {
                case "coin":
                    Box_Message.instance.Show(gameObject, Localisation.instance.GetText("ID_Congratulations"), string.Format(Localisation.instance.GetText("ID_CoinsAdded"), GlobalVariables.curIAP.credits), MessageBoxType.OK);
                    break;
                case "gem":
                    Box_Message.instance.Show(gameObject, Localisation.instance.GetText("ID_Congratulations"), string.Format(Localisation.instance.GetText("ID_GemsAddeed"), GlobalVariables.curIAP.credits), MessageBoxType.OK);
                    break;
                case "vip":
                    Box_Message.instance.Show(gameObject, Localisation.instance.GetText("ID_Congratulations"), string.Format(Localisation.instance.GetText("ID_VIPSubscribed"), GlobalVariables.curIAP.credits), MessageBoxType.OK);
                    break;
                case "subscription":
                    Box_Message.instance.Show(gameObject, Localisation.instance.GetText("ID_Congratulations"), string.Format(Localisation.instance.GetText("ID_VIPSubscribed"), GlobalVariables.curIAP.credits), MessageBoxType.OK);
                    break;
            }
        }
    }
}
