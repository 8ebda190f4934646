/*
 * A confirmation panel for the subscription rules. On confirm it closes the providers list and
 * itself, then opens Box_BelverexPayment when the user has no stored ph_belverex number, or
 * Box_PhoneNumber prefilled with that number when one exists.
 */
using UnityEngine;

public class Box_SubscriptionRules : HUDBox
{
	private static Box_SubscriptionRules s_Instance = null;
	public  static Box_SubscriptionRules instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_SubscriptionRules)) as Box_SubscriptionRules;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_SubscriptionRules object. \n You have to have exactly one Box_SubscriptionRules in the scene.");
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
	
	public UI_Button btnConfirm;
	#endregion

	protected override void Started ()
	{
		base.Started ();
		
		btnConfirm.AddEventListener (gameObject, "onConfirm");
	}

	TelecomType buyingTelecomType = TelecomType.MPT;

	public void Show(TelecomType telecomType)
	{
		base.Show ();

		buyingTelecomType = telecomType;
	}

	void onConfirm()
	{
		Box_PaymentProviders.instance.Hide ();
		Hide ();

		// A null or empty stored number counts as missing.
		if (string.IsNullOrEmpty (GlobalVariables.User.ph_belverex))
		{
			Box_BelverexPayment.instance.Show ();
		}
		else
		{
			Box_PhoneNumber.instance.Show ( TelecomType.Belverex, GlobalVariables.User.ph_belverex);
		}
	}

}
