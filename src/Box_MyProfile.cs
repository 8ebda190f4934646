/*
 * Shows the current player's name and lets the player reload the user from the server with the
 * refresh button; Show and the refresh callback both fill the name through InitialiseData.
 */
using UnityEngine;
using AldaRex;

public class Box_MyProfile : HUDBox
{
	private static Box_MyProfile s_Instance = null;
	public  static Box_MyProfile instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_MyProfile)) as Box_MyProfile;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_MyProfile object. \n You have to have exactly one Box_MyProfile in the scene.");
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
	
	public FontSelector txtName;
	public UI_Button btnRefresh;
	
	#endregion

	protected override void Started ()
	{
		base.Started ();

		btnRefresh.AddEventListener (gameObject, "onRefresh");
	}

	public override void Show ()
	{
		base.Show ();

		InitialiseData ();
	}

	protected virtual void InitialiseData ()
	{
		// With no player loaded, the name keeps whatever text it last showed.
		if (GlobalVariables.Player != null)
		{
			txtName.SetText (GlobalVariables.Player.name, false);
		}
	}

	// Reloads the user from the server, then shows it again.
	protected void onRefresh ()
	{
		Box_BusyIndicator.instance.Show ();
		PR_User.RefreshUserData (callbackUserInfo);
	}

	/// <summary>
	/// On a network error or a non-200 status the message is shown, but GlobalVariables.User is
	/// still set from PR_User.User and the name redrawn either way, so the box shows whatever user
	/// data is held locally.
	/// </summary>
	protected int callbackUserInfo (WWW www)
	{
		Box_BusyIndicator.instance.Hide ();

		if (!string.IsNullOrEmpty (www.error))
		{
			Box_Toast.instance.Show (www.error, false);
		}
		else if (PR_Resource.GetStatusCode (www.text) != 200)
		{
			PR_Resource.ShowMessage (www.text);
		}

		GlobalVariables.User = PR_User.User;
		InitialiseData ();

		return 0;
	}

	// MainMenu.onProfile took the main menu down before showing this box.
	protected override void onBack ()
	{
		base.onBack ();

		MainMenuManager.instance.CreateMenu (MenuType.MainMenu);
	}
}
