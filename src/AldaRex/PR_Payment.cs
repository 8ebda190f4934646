/*
 * Holds a payment record and starts a direct charging request. SetData overrides the Hashtable
 * form and fills its own fields plus the inherited created_at and updated_at without calling the
 * base version. The request bundles the product code, phone number, amount, a fixed config value
 * and the current in-app purchase item.
 */
using System.Collections;

namespace AldaRex
{
    public class PR_Payment : PR_Resource
    {
        public string recipientMsisdn;
        public string clientTransId;
        public string status;
        public System.DateTime timestamp;

        public PR_Payment()
        {
        }

        public PR_Payment(Hashtable data)
        {
            SetData(data);
        }

        public override void SetData(Hashtable data)
        {
            recipientMsisdn = PR_Utility.ParseString(data, "recipientMsisdn");
            clientTransId = PR_Utility.ParseString(data, "clientTransId");
            status = PR_Utility.ParseString(data, "status");
            timestamp = PR_Utility.ParseDate(data, "timestamp");
            created_at = PR_Utility.ParseDate(data, "created_at");
            updated_at = PR_Utility.ParseDate(data, "updated_at");
        }

        public static void MakeBelverexDirectBillingPayment(string product_code, string ph_no, string amount, System.Func<UnityEngine.WWW, int> callbackFunction = null)
        {
            PR_Payment payment = new PR_Payment();
            payment.MakeBelverexDirectBillingPaymentInternal(product_code, ph_no, amount, callbackFunction);
        }

        #region Private

        public void MakeBelverexDirectBillingPaymentInternal(string product_code, string ph_no, string amount, System.Func<UnityEngine.WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("product_code", product_code);
            hashtable.Add("ph_no", ph_no);
            // amount is forwarded as the caller's string, with no numeric check here.
            hashtable.Add("amount", amount);
            hashtable.Add("belverex_config", "belverex-config");

            // GlobalVariables.curIAP is read at call time, so it must be set before this runs or
            // toJSON is called on null.
            hashtable.Add("iap_item", GlobalVariables.curIAP.toJSON());

            if (callbackFunction == null)
            {
                Post("/connect/payment/direct_charging", hashtable, callBackDefault);
                return;
            }
            Post("/connect/payment/direct_charging", hashtable, callbackFunction);
        }

        #endregion
    }
}
