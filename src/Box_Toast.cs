using UnityEngine;

public class Box_Toast : HUDBox
{
	private static Box_Toast s_Instance = null;
	public  static Box_Toast instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_Toast)) as Box_Toast;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_Toast object. \n You have to have exactly one Box_Toast in the scene.");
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

	public float showTime = 2f;

	// A short message that hides itself after showTime seconds; a new one replaces the one showing.
	public void Show(string strMessage, bool bLocalise = true)
	{
		base.Show ();

		txtMessage.SetText (strMessage, bLocalise);

		CancelInvoke ("Hide");
		Invoke ("Hide", showTime);
	}
}
