using UnityEngine;

// Paying by CBPay: how to pay, and the help numbers to call or message.
public class Box_CBPay : Box_ManualPaymentBase
{
	private static Box_CBPay s_Instance = null;
	public  static Box_CBPay instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_CBPay)) as Box_CBPay;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_CBPay object. \n You have to have exactly one Box_CBPay in the scene.");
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

		txtMessage.SetText ("ID_CBPayMessage");
	}
}
