using UnityEngine;

// Paying by KBZPay: how to pay, and the help numbers to call or message.
public class Box_KBZPay : Box_ManualPaymentBase
{
	private static Box_KBZPay s_Instance = null;
	public  static Box_KBZPay instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_KBZPay)) as Box_KBZPay;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_KBZPay object. \n You have to have exactly one Box_KBZPay in the scene.");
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
	
	#endregion

	public override void Show ()
	{
		base.Show ();

		txtMessage.SetText ("ID_KBZPayMessage");
	}
}
