using UnityEngine;
using UnityEngine.SceneManagement;
using AldaRex;

public class Box_FullVersion : HUDBox
{
	private static Box_FullVersion s_Instance = null;
	public  static Box_FullVersion instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_FullVersion)) as Box_FullVersion;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_FullVersion object. \n You have to have exactly one Box_FullVersion in the scene.");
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

		txtMessage.SetText ("ID_FullVersionMessage");
	}

	// Buy: the payment providers when logged in, else the login menu, as MainMenu.onBuy does.
	// Both live in the Menu scene, so from a game scene it goes there.
	protected override void onEnter ()
	{
		base.onEnter ();

		Hide ();

		if (MainMenuManager.instance == null)
		{
			SceneManager.LoadScene ("Menu");
		}
		else if (PR_User.LoggedIn)
		{
			Box_PaymentProviders.instance.Show ("UID001", PR_Config.instance.ChatPublicID);
		}
		else
		{
			MainMenuManager.instance.DestroyBox ();
			MainMenuManager.instance.CreateMenu (MenuType.LoginMenu);
		}
	}
}
