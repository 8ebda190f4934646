/*
 * Collects a phone number and texts it the unlock code that the caller passed to Show.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using AldaRex;

public class Box_SendCode : HUDBox
{
	private static Box_SendCode s_Instance = null;
	public  static Box_SendCode instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_SendCode)) as Box_SendCode;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_SendCode object. \n You have to have exactly one Box_SendCode in the scene.");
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
	
	public InputField inputPhoneNum;
	
	public UI_Button btnSend;
	#endregion
	
	protected override void Started ()
	{
		base.Started ();	
		
		btnSend.AddEventListener (gameObject, "onSend");
	}
	
	private string unlockCode = "";

	public void Show(string unlockCode)
	{
		base.Show ();

		// Stored so that onSend can include it in the message.
		this.unlockCode = unlockCode;
	}
	
	void onSend()
	{
		Hide ();

		// The body is a fixed message, a blank line and then the code. It goes to whatever was
		// typed in inputPhoneNum, with no check on the number.
		string strBody = "I am sending you a free Children Village education game code for your kids. Let your kid play this game be a smarter one!" + "\n\n" + unlockCode;

		PR_NativeWrapper.SendSMS (inputPhoneNum.text, strBody);
	}
	
}
