using UnityEngine;
using TMPro;
using System.Collections.Generic;
using AldaRex;

public class Box_ManualPaymentBase : HUDBox
{
	List<string> numberLists = new List<string> ();
	
	string strPageID = "";	
	string strPhone001 = "";
	string strPhone002 = "";

	#region UI Elements	
	
	public UI_Button btnCallPhone001;
	public UI_Button btnCallPhone002;
	public UI_Button btnFBMessenger;
	
	#endregion
	

	protected override void Started ()
	{
		btnCallPhone001.AddEventListener (gameObject, "onCallPhone001");
		btnCallPhone002.AddEventListener (gameObject, "onCallPhone002");
		btnFBMessenger.AddEventListener (gameObject, "onFBMessenger");
	}
	
	public override void Show ()
	{
		base.Show ();

		numberLists = MyConfigurationsManager.instance.GetCustomerServiceNumbers ();

		// Fields are overwritten only when the list is long enough, so a shorter list leaves
		// values from an earlier Show in place.
		if (numberLists.Count > 0) {
			strPageID = numberLists [0];
		}

		if (numberLists.Count > 1) {
			strPhone001 = numberLists[1];
		}

		if (numberLists.Count > 2) {
			strPhone002 = numberLists[2];
		}

		if (strPhone001 != "") {
			btnCallPhone001.gameObject.SetActive(true);
			btnCallPhone001.SetText(strPhone001,true);
		} else {
			btnCallPhone001.gameObject.SetActive(false);
		}

		if (strPhone002 != "") {
			btnCallPhone002.gameObject.SetActive(true);
			btnCallPhone002.SetText(strPhone002,true);
		} else {
			btnCallPhone002.gameObject.SetActive(false);
		}
	}
	
	void onCallPhone001()
	{	
		// The call is placed only if the permission check passes; otherwise the tap does nothing.
		if (PermissionsManager.instance.CanCallPhone ()) {
			PR_NativeWrapper.CallPhone (strPhone001, true);
		}
	}
	
	void onCallPhone002()
	{
		if (PermissionsManager.instance.CanCallPhone ()) {
			PR_NativeWrapper.CallPhone (strPhone002, true);
		}
	}

	void onFBMessenger ()
	{
		Application.OpenURL ("fb://messaging/"+strPageID);
	}
	
	protected override void onBack ()
	{
		base.onBack ();
		
		Debug.Log ("Hiding payment details!");

		Box_PaymentProviders.instance.Show ();
	}


}
