using UnityEngine;

// Paying by WavePay: how to pay, and the help numbers to call or message.
public class Box_WavePay : Box_ManualPaymentBase
{
	private static Box_WavePay s_Instance = null;
	public  static Box_WavePay instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_WavePay)) as Box_WavePay;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_WavePay object. \n You have to have exactly one Box_WavePay in the scene.");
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

		txtMessage.SetText ("ID_WavePayMessage");
	}
}
