/*
 * Requests a one-time code for a phone number and later checks a code against that number, both
 * through the inherited Post. Each static method uses a throwaway instance, and neither sets a
 * default callback, so a null callback reaches Post as null.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_OTP : PR_Resource
    {
        public PR_OTP()
        {
        }

        public static void GenerateOTP(string ph_no, Func<WWW, int> callbackFunction = null)
        {
            PR_OTP otp = new PR_OTP();
            otp.GenerateOTPInternal(ph_no, callbackFunction);
        }

        public static void VerifyOTP(string ph_no, string otp_code, Func<WWW, int> callbackFunction = null)
        {
            PR_OTP otp = new PR_OTP();
            otp.VerifyOTPInternal(ph_no, otp_code, callbackFunction);
        }

        public void GenerateOTPInternal(string ph_no, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();

            AddAppDetails(ref hashtable);
            hashtable.Add("ph_no", ph_no);

            Post("/otp/generate", hashtable, callbackFunction);
        }

        public void VerifyOTPInternal(string ph_no, string otp_code, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();

            AddAppDetails(ref hashtable);
            hashtable.Add("ph_no", ph_no);
            // The code is sent under the key code, together with the same ph_no that was used to
            // generate it.
            hashtable.Add("code", otp_code);

            Post("/otp/verify", hashtable, callbackFunction);
        }
    }
}
