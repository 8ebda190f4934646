using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using AldaRex;

// Paying with an Easypoints top-up card: its code is redeemed for the subscription.
public class Box_Easypoint : Box_ManualPaymentBase
{
	private static Box_Easypoint s_Instance = null;
	public  static Box_Easypoint instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_Easypoint)) as Box_Easypoint;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_Easypoint object. \n You have to have exactly one Box_Easypoint in the scene.");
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
	public InputField inputCode;
	public UI_Button btnRedeem;
	
	#endregion

	protected override void Started ()
	{
		base.Started ();

		btnRedeem.AddEventListener (gameObject, "onRedeem");
	}

	public override void Show ()
	{
		base.Show ();

		txtMessage.SetText ("ID_EasypointMessage");
		inputCode.text = "";
	}

	// EasyPoint hides the busy box and shows the answer; a card it accepts grants the subscription item that the amount pays for.
	void onRedeem ()
	{
		foreach (JToken item in MyConfigurationsManager.instance.GetIAPList (ShopItemType.Subscriptions))
		{
			PR_IAP iap = new PR_IAP ((JObject)item);
			if ((int)iap.localised_price == GlobalVariables.purchaseAmount) GlobalVariables.curIAP = iap;
		}
		Box_BusyIndicator.instance.Show ();
		EasyPoint.RedeemEasypoints (inputCode.text, GlobalVariables.purchaseAmount);
	}
}
