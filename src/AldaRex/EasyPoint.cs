/*
 * Redeems a digital code by posting it, with the app details and an amount, to the redeem
 * endpoint, then parses the JSON reply into the confirmation fields. RedeemEasypoints creates a
 * fresh instance and stores the code in a static field. It then calls RedeemEasypointsInternal,
 * which saves the caller's callback and posts with callbackEasyPoints as the response handler. The
 * handler builds a second instance from the reply, and only HTTP status 200 with ResCode "00"
 * marks the IAP payment as succeeded. The caller's callback runs last on every path.
 */
using System;
using System.Collections;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
	public class EasyPoint : PR_Resource
	{
		public JObject ConfirmRes = null;
		public string Version = null;
		public string TimeStamp = null;
		public string MessageID = null;
		public string PartnerID = null;
		public string AgentID = null;
		public string DigitalCode = null;
		public string ResCode = null;
		public string ResDesc  = null;
		public string TranAmount = null;
		public string TranRef = null;
		public string HashValue = null;

		/// <summary>
		/// Static, so it holds the code from the latest RedeemEasypoints call; a second call before
		/// the first reply arrives replaces it, and the success path reports whichever code was
		/// stored last.
		/// </summary>
		private static string easypointCode = null;
		/// <summary>
		/// Saved per instance so the response handler on this same instance can forward the
		/// response to the caller.
		/// </summary>
		private System.Func<WWW, int> callbackMiddleware;

		public EasyPoint() {}
		public EasyPoint(JObject data) { this.SetData(data); }

		public override void SetData(JObject data)
		{
			// Every other field is read from this nested object, not from the top level of data.
			this.ConfirmRes = PR_Utility.ParseHashtable(data, "ConfirmRes");
			this.Version = PR_Utility.ParseString(this.ConfirmRes, "Version");
			this.TimeStamp = PR_Utility.ParseString(this.ConfirmRes, "TimeStamp");
			this.MessageID = PR_Utility.ParseString(this.ConfirmRes, "MessageID");
			this.PartnerID = PR_Utility.ParseString(this.ConfirmRes, "PartnerID");
			this.AgentID = PR_Utility.ParseString(this.ConfirmRes, "AgentID");
			this.DigitalCode = PR_Utility.ParseString(this.ConfirmRes, "DigitalCode");
			this.ResCode = PR_Utility.ParseString(this.ConfirmRes, "ResCode");
			this.ResDesc = PR_Utility.ParseString(this.ConfirmRes, "ResDesc");
			this.TranAmount = PR_Utility.ParseString(this.ConfirmRes, "TranAmount");
			this.TranRef = PR_Utility.ParseString(this.ConfirmRes, "TranRef");
			this.HashValue = PR_Utility.ParseString(this.ConfirmRes, "HashValue");
		}
		public static void RedeemEasypoints(string digital_code, int amount, System.Func<WWW, int> callbackFunction = null)
		{
			EasyPoint easyPoint = new EasyPoint();
			EasyPoint.easypointCode = digital_code;
			easyPoint.RedeemEasypointsInternal(digital_code, amount, callbackFunction);
		}
	    public void RedeemEasypointsInternal(string digital_code, int amount, System.Func<WWW, int> callbackFunction = null)
	    {
			Hashtable formData = new Hashtable();
			PR_Resource.AddAppDetails(ref formData);
			formData.Add("digital_code", digital_code);
			formData.Add("amount", amount);
			if (PR_Config.instance.bEasypointDemo)
				formData.Add("settings_slug", "easypoints-settings-sandbox");
			else
				formData.Add("settings_slug", "easypoints-settings");
	
			// Must be set before posting, because callbackEasyPoints reads it when the reply comes
			// in.
			this.callbackMiddleware = callbackFunction;
	        PR_Resource.Post("/easypoints/redeem", formData, this.callbackEasyPoints);
	    }     

		int callbackEasyPoints(WWW www)
		{
			Box_BusyIndicator.instance.Hide();
			
			if (String.IsNullOrEmpty(www.error)) 
			{
				int status = -1;
				EasyPoint easyPoint = new EasyPoint(PR_Resource.LoadJData(www.text, out status));

				if (status == 200)
				{
					// Only "00" counts as success; any other code shows the server's ResDesc in an
					// error box.
					if (easyPoint.ResCode == "00")	// Success!!!
						PR_IAPManager.instance.MakeIAPPaymentSucceed("easypoints", EasyPoint.easypointCode);
					else
						Box_Message.instance.Show(null, "Error", easyPoint.ResDesc, MessageBoxType.OK);
				}else{
					Box_Message.instance.Show(null, "Error", easyPoint.ResDesc, MessageBoxType.OK); 
				}           
			} 
			else 
			{ 
				// Transport errors show keyed strings instead of a server description, since no
				// reply was parsed.
				Box_Message.instance.Show(null, "ID_Error", "ID_ConnectionError", MessageBoxType.OK, 1, true);
			}

			// Runs after any message box, whatever the outcome, so the caller always sees the raw
			// response.
			if (this.callbackMiddleware != null)
				this.callbackMiddleware(www);
			
			return 0;	// Middle Ware			
		}
	 }
}
