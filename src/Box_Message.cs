/*
 * A modal message box. Show sets the title and description, picks which buttons appear and
 * remembers a listener and a return code. Confirm or cancel hides the box and then sends
 * onMessageBoxOKClicked or onMessageBoxCancelledClicked, with that code, to the listener through
 * SendMessage.
 */
using UnityEngine;
using TMPro;

public class Box_Message : HUDBox
{
	private static Box_Message s_Instance = null;
	public  static Box_Message instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_Message)) as Box_Message;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an Box_Message object. \n You have to have exactly one Box_Message in the scene.");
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
	
	public FontSelector txtTitle;
	public FontSelector txtDescription;

	public FontSelector txtOK;
	public FontSelector txtCancel;
	
	#endregion
	
	private GameObject listener = null;
	private int returnedCode = 0;
	
	/// <summary>
	/// MessageBoxType.OK shows only the enter button, NO_BUTTONS shows neither, and any other type
	/// shows both. bTranslate is passed to each SetText call. It returns this, so the caller can
	/// chain calls.
	/// </summary>
	public Box_Message Show(GameObject listener, string strTitle, string strDescription, MessageBoxType type = MessageBoxType.OK, int returnedCode = 0, bool bTranslate = false)
	{
		Show ();
		
		this.listener = listener;
		this.returnedCode = returnedCode;
		
		txtTitle.SetText(strTitle, bTranslate);
		txtDescription.SetText(strDescription, bTranslate);

		if (type == MessageBoxType.OK) {
			btnBack.gameObject.SetActive(false);
			btnEnter.gameObject.SetActive(true);
		} else if (type == MessageBoxType.NO_BUTTONS) {
			btnBack.gameObject.SetActive(false);
			btnEnter.gameObject.SetActive(false);
		} else {
			btnBack.gameObject.SetActive(true);
			btnEnter.gameObject.SetActive(true);
		}

		return this;
	}
	
	public override void Hide ()
	{
		Debug.Log ("Hiding message box");
		base.Hide ();
	}

	public void SetButtonTitles(string strOK, string strCancel)
	{
	}
	
	protected override void onEnter ()
	{
		base.onEnter ();

		Hide ();

		// Unity's bool conversion makes a null or destroyed listener false. DontRequireReceiver
		// means a listener without the handler is not an error.
		if (listener) {
			listener.SendMessage("onMessageBoxOKClicked", returnedCode, SendMessageOptions.DontRequireReceiver);	
		}
	}
	
	protected override void onBack ()
	{
		base.onBack ();	

		Hide ();

		if (listener) {

			listener.SendMessage("onMessageBoxCancelledClicked", returnedCode, SendMessageOptions.DontRequireReceiver);	
		}
	}
}
