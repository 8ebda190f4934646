/*
 * Lets the user pick a provider to pay by phone bill. The price-based Show stores price, amount
 * and type. Each provider handler hides the panel and charges price to
 * GlobalVariables.telecom.number through the matching PR_IAPManager method.
 */
using UnityEngine;

public class Box_PaymentMode : HUDBox
{
	private int price;
	private int amount;
	private ShopItemType type;

	private static Box_PaymentMode s_Instance = null;

	public static Box_PaymentMode instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_PaymentMode)) as Box_PaymentMode;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
				}
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}

	public UI_Button btnOoredooBill;
	public UI_Button btnBelverexBill;
	public UI_Button btnMPTBill;

	protected override void Started ()
	{
		btnOoredooBill.AddEventListener (gameObject,"onOoredoo","onSelectionChanged");
		btnBelverexBill.AddEventListener (gameObject,"onBelverex","onSelectionChanged");
		btnMPTBill.AddEventListener (gameObject,"onMPT","onSelectionChanged");
	}

	private string iapID = "";

	/// <summary>
	/// This overload stores only iapID and leaves price unchanged, so the provider handlers charge
	/// whatever price an earlier Show(int, int, ShopItemType) stored, or 0.
	/// </summary>
	public void Show(string iapID)
	{
		base.Show ();
		this.iapID = iapID;
	}

	public void Show(int price, int amount, ShopItemType type)
	{
		this.amount = amount;
		this.price = price;
		this.type = type;

		base.Show ();
	}

	// The phone bill pays the price to the number of the provider chosen.
	void onOoredoo ()
	{
		Hide ();
		AldaRex.PR_IAPManager.UseOoredooPhoneBill (GlobalVariables.telecom.number, price);
	}

	void onBelverex ()
	{
		Hide ();
		AldaRex.PR_IAPManager.UseBelverexPhoneBill (GlobalVariables.telecom.number, price);
	}

	void onMPT ()
	{
		Hide ();
		AldaRex.PR_IAPManager.UseMPTPhoneBill (GlobalVariables.telecom.number, price);
	}
}
