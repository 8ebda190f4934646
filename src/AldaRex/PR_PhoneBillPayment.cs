/*
 * Starts a phone bill payment by posting the amount, operator, sender number and the gems,
 * credits, money points and tickets to add. The static StartPayment makes a throwaway instance so
 * the inherited AddAppDetails and Post can be reached.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_PhoneBillPayment : PR_Resource
    {
        public PR_PhoneBillPayment()
        {
        }

        public PR_PhoneBillPayment(Hashtable data)
        {
            SetData(data);
        }

        #region SetData
        /// <summary>
        /// The override reads no keys, so constructing from a Hashtable leaves every field at its
        /// default.
        /// </summary>
        public override void SetData(Hashtable data)
        {
        }
        #endregion SetData

        public static void StartPayment(int amount_to_pay, string telecom, string sender_ph_no, int gems_to_add, int credits_to_add, int money_points_to_add, int tickets_to_add, System.Func<WWW, int> callbackFunction = null)
        {
            PR_PhoneBillPayment po = new PR_PhoneBillPayment();
            po.StartPaymentInternal(amount_to_pay, telecom, sender_ph_no, gems_to_add, credits_to_add, money_points_to_add, tickets_to_add, callbackFunction);
        }

        public void StartPaymentInternal(int amount_to_pay, string telecom, string sender_ph_no, int gems_to_add, int credits_to_add, int money_points_to_add, int tickets_to_add, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("amount_to_pay", amount_to_pay);
            hashtable.Add("telecom", telecom);
            hashtable.Add("sender_ph_no", sender_ph_no);
            hashtable.Add("gems_to_add", gems_to_add);
            hashtable.Add("credits_to_add", credits_to_add);
            hashtable.Add("money_points_to_add", money_points_to_add);
            hashtable.Add("tickets_to_add", tickets_to_add);

            // The callback is passed through unchanged, so a null callback is not replaced by
            // callBackDefault here.
            Post("/payment/phone_bill/start", hashtable, callbackFunction);
        }
    }
}
