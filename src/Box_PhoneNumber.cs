/*
 * Confirms a phone number with a one-time code in two steps: the number is sent to get a code,
 * then the number and code are sent back. Both paths of the second step end in callbackVerifyOTP.
 * On a 200 reply it saves any returned login, hides the box and fires the phone-verified event. It
 * then either starts a Belverex subscription or reopens the profile box.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Newtonsoft.Json.Linq;
using AldaRex;

public class Box_PhoneNumber : HUDBox
{
	private static Box_PhoneNumber s_Instance = null;
	public  static Box_PhoneNumber instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_PhoneNumber)) as Box_PhoneNumber;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_PhoneNumber object. \n You have to have exactly one Box_PhoneNumber in the scene.");
				}
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}   
	
	#region UI Elements	
	
	public FontSelector txtMessage;
	public InputField inputPhoneNum;
	public InputField inputOTP;
	public UI_Button btnSubmitPhoneNumber;
	public UI_Button btnSubmitOTP;
	
	#endregion

	// The telecom whose subscription is asked for once the number is confirmed; none for a phone login.
	TelecomType? subscribingTelecomType;

	protected override void Started ()
	{
		base.Started ();

		btnSubmitPhoneNumber.AddEventListener (gameObject, "onSubmitPhoneNumber");
		btnSubmitOTP.AddEventListener (gameObject, "onSubmitOTP");
	}

	public override void Show ()
	{
		base.Show ();

		inputPhoneNum.text = "";
		inputOTP.text = "";
		txtMessage.SetText ("ID_EnterPhoneNumber");
		// Cleared so that a plain Show is a login or verification only; the telecom overload sets
		// it again after calling this.
		subscribingTelecomType = null;
	}

	// The number to confirm again before that telecom's subscription is asked for.
	public void Show (TelecomType telecomType, string phoneNo)
	{
		Show ();

		inputPhoneNum.text = phoneNo;
		subscribingTelecomType = telecomType;
	}

	void onSubmitPhoneNumber ()
	{
		Box_BusyIndicator.instance.Show ();
		PR_OTP.GenerateOTP (inputPhoneNum.text, callbackGenerateOTP);
	}

	// Logged in, the OTP verifies the number on the account; logged out, it signs in with the number.
	void onSubmitOTP ()
	{
		Box_BusyIndicator.instance.Show ();

		if (PR_User.LoggedIn)
		{
			PR_OTP.VerifyOTP (inputPhoneNum.text, inputOTP.text, callbackVerifyOTP);
		}
		else
		{
			Hashtable data = new Hashtable ();
			PR_Resource.AddAppDetails (ref data);
			data.Add ("ph_no", inputPhoneNum.text);
			data.Add ("code", inputOTP.text);
			PR_Resource.Post ("/v2/user/authenticate_with_phone", data, callbackVerifyOTP);
		}
	}

	int callbackGenerateOTP (WWW www)
	{
		Box_BusyIndicator.instance.Hide ();

		if (!string.IsNullOrEmpty (www.error))
		{
			Box_Toast.instance.Show (www.error, false);
		}
		else if (PR_Resource.GetStatusCode (www.text) == 200)
		{
			// Only the message changes for the second step; the number field keeps its text, which
			// onSubmitOTP sends again with the code.
			txtMessage.SetText ("ID_EnterOTP");
			Box_Toast.instance.Show ("ID_OTPSent");
		}
		else
		{
			PR_Resource.ShowMessage (www.text);
		}
		return 0;
	}

	int callbackVerifyOTP (WWW www)
	{
		Box_BusyIndicator.instance.Hide ();

		if (!string.IsNullOrEmpty (www.error))
		{
			Box_Toast.instance.Show (www.error, false);
			return 0;
		}

		int statusCode = -1;
		JObject data = PR_Resource.LoadJData (www.text, out statusCode);
		if (statusCode != 200)
		{
			PR_Resource.ShowMessage (www.text);
			return 0;
		}

		// A 200 reply without access_token counts as a verified number with nothing to save; with
		// one, the token, secret, user and player are stored and the player refresh event fires.
		if (data ["access_token"] != null)
		{
			PR_Profile.AccessToken = (string)data ["access_token"];
			PR_Profile.AppSecret = (string)data ["app_secret"];
			PR_Profile.User = data ["user"].ToString ();
			PR_Profile.Player = data ["player"].ToString ();
			GlobalVariables.User = PR_User.User;
			GlobalVariables.Player = PR_Player.Player;
			PR_Events.FirePlayerRefreshEvent (true);
		}

		Hide ();
		PR_Events.FirePhoneVerifiedEvent (inputPhoneNum.text);

		// Only a pending Belverex subscription goes on to subscribe with this number and 1500; the
		// busy box is shown again for that request and the profile box is not reopened.
		if (subscribingTelecomType == TelecomType.Belverex)
		{
			Box_BusyIndicator.instance.Show ();
			PR_BelverexPayment.SubscribeFromWebsite ("education_club", inputPhoneNum.text, 1500, "subscribe", Box_BelverexPayment.instance.callbackSubscription);
			return 0;
		}

		// The profile box is reopened only when one is found in the scene, after the main menu's
		// current box is destroyed.
		if (Box_MyProfile.instance != null)
		{
			MainMenuManager.instance.DestroyBox ();
			Box_MyProfile.instance.Show ();
		}
		return 0;
	}
}
