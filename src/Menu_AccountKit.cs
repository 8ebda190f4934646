/*
 * Shows a verified phone number: the start button hides the profile and opens the phone number
 * box, and the verified event reveals the profile with the number.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using AldaRex;

public class Menu_AccountKit : MonoBehaviour 
{
	public UI_Button	btnStart;
    public Text txtPhoneNumber;

    public GameObject objProfile;

	// Use this for initialization
	void Start () 
	{
		btnStart.AddEventListener(this.gameObject, "onStart", UIButtonEventTrigger.onSelectionChanged);
        objProfile.SetActive(false);
   }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a disabled menu from handling the
        // event.
        PR_Events.onPhoneVerified += OnPhoneVerified;
    }
    void OnDisable()
    {
        PR_Events.onPhoneVerified -= OnPhoneVerified;
    }

    void OnPhoneVerified(string ph_no)
    {
        objProfile.SetActive(true);
        txtPhoneNumber.text = ph_no;
    }

   void onStart()
   {
      objProfile.SetActive(false);
      Box_PhoneNumber.instance.Show();
   }
}
