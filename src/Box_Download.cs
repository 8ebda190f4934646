/*
 * A box telling the player that a newer version exists; showing it sets the message, and entering
 * hides it before opening the store link from Config_Links.
 */
using UnityEngine;

public class Box_Download : HUDBox
{
	private static Box_Download s_Instance = null;
	/// <summary>
	/// Found by a scene search on first use and then cached; with none in the scene it logs and
	/// returns null.
	/// </summary>
	public  static Box_Download instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_Download)) as Box_Download;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_Download object. \n You have to have exactly one Box_Download in the scene.");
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

		txtMessage.SetText ("ID_NewVersionMessage");
	}

	// Download: the store link of the newer version.
	protected override void onEnter ()
	{
		base.onEnter ();

		Hide ();

		Application.OpenURL (Config_Links.GetStoreLink ());
	}
}
