/*
 * Demo screen for the store plugin. Start wires five buttons and disables check and launch until
 * initialisation succeeds. onInitialise starts DRM with the app key and UDID, reads the state
 * back, and only on success enables those buttons and registers five IAP item IDs. Encrypt and
 * decrypt round-trip text through one PlayerPrefs entry with the same key string. Escape returns
 * to the Main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DingaStore;

public class TestDingaStore : DingaStoreObject
{
	private static TestDingaStore s_Instance;
	int		balance 			= 0;
	bool	isDingaInstalled 	= false;
	bool	isDingaInitialised 	= false;

	string appUDID = "YOUR_APP_UDID";
	string appKey = "YOUR_DRM_PRIVATE_KEY";

	string iapItemID01 = "206697ed-5fa3-4cbf-91dd-9cfde13950b0";
	string iapItemID02 = "d9b7566e-ea94-4e80-a30e-8da853ed50ca";
	string iapItemID03 = "9456a118-dded-45f8-98e7-b4d8f42d76a8";
	string iapItemID04 = "858a4262-0e8c-471a-ba05-36d010ebea3f";
	string iapItemID05 = "0f116ffe-7b17-44ce-b70b-e0f3ddb28750";

	public UI_Button		btnInitialise;
	public UI_Button		btnCheckStore;
	public UI_Button		btnLaunchStore;
	public UI_Button		btnEncrypt;
	public UI_Button		btnDecrypt;

	public InputField	txtEncryption;

	public Text			txtInitialiseStatus;

	public Text			txtInstalledStatus;
	
	public Text			txtEncryptionText;

	public GameObject 	messageBox;

	#region Instance
	/// <summary>
	/// Finds the scene's instance on first access and caches it; returns null with a log message
	/// when none exists.
	/// </summary>
	public static TestDingaStore instance
	{
		get
		{
			if (s_Instance == null)
			{	//Open only at runtime
				s_Instance = (TestDingaStore) FindObjectOfType(typeof (TestDingaStore));

				if (s_Instance == null)
					Debug.Log("Could not locate an TestDingaStore object. \n You have to have exactly one TestDingaStore in the scene.");
			}

			return s_Instance;
		}
	}
	#endregion

	void OnApplicationQuit()
	{
		// Clearing the cache on quit makes a later access search the scene again instead of
		// returning a destroyed object.
		s_Instance = null;
	}

	// Use this for initialization
	void Start () 
	{
		btnInitialise.AddEventListener (this.gameObject, "onInitialise",	UIButtonEventTrigger.onSelectionChanged);
		btnCheckStore.AddEventListener (this.gameObject, "onCheckStore", 	UIButtonEventTrigger.onSelectionChanged);
		btnLaunchStore.AddEventListener(this.gameObject, "onLaunchStore", 	UIButtonEventTrigger.onSelectionChanged);
		btnEncrypt.AddEventListener    (this.gameObject, "onEncrypt", 		UIButtonEventTrigger.onSelectionChanged);
		btnDecrypt.AddEventListener    (this.gameObject, "onDecrypt", 		UIButtonEventTrigger.onSelectionChanged);

		// Both stay disabled until onInitialise succeeds.
		btnCheckStore.SetInteractable(false);
		btnLaunchStore.SetInteractable(false);
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Application.LoadLevel ("Main");
		}
	}

    public void CreateMessageBox(string strTitle, string strDesc)
    {
    }

	void onInitialise ()
	{
		DingaStorePlugin.InitialiseDRM(appKey, appUDID, false);
		// The state is read back from the plugin after the call; this flag decides which buttons
		// are enabled and whether the IAP items are added.
		isDingaInitialised = DingaStorePlugin.IsDingaInitialised();

		if(isDingaInitialised)
		{
			// Disabling the button prevents a second initialise, which would add the same five
			// items again.
			btnInitialise.SetInteractable(false);
			btnCheckStore.SetInteractable(true);
			btnLaunchStore.SetInteractable(true);

			DingaStorePlugin.AddIAP(iapItemID01);
			DingaStorePlugin.AddIAP(iapItemID02);
			DingaStorePlugin.AddIAP(iapItemID03);
			DingaStorePlugin.AddIAP(iapItemID04);
			DingaStorePlugin.AddIAP(iapItemID05);
		}
		else
		{
			Debug.Log("Something wrong while initialisation Dinga Store plugins.");
		}
		
		txtInitialiseStatus.text = "Initialisation status : " + isDingaInitialised.ToString();
	}

	void onEncrypt ()
	{
		string strEn = DingaStorePlugin.EncryptText("12345678901234567890123456789012", txtEncryption.text);

		// Stored in PlayerPrefs so onDecrypt can read it back, even in a later session.
		PlayerPrefs.SetString("TestEncryptionText", strEn);

        instance.CreateMessageBox("Encrypted Text", strEn);
	}

	void onDecrypt ()
	{
		// Decrypts whatever onEncrypt last stored, using the same key string it was encrypted
		// with.
		string strDe = DingaStorePlugin.DecryptText("12345678901234567890123456789012", PlayerPrefs.GetString("TestEncryptionText"));
		Debug.Log(PlayerPrefs.GetString("TestEncryptionText"));
		Debug.Log(strDe);
		
		instance.CreateMessageBox("Decrypted Text", strDe);
	}
	
	void onCheckStore ()
	{
		isDingaInstalled = DingaStorePlugin.IsDingaInstalled();
		txtInstalledStatus.text = "Iinstalled status : " + isDingaInstalled.ToString();
	}

	void onLaunchStore ()
	{
		// Rechecks installation on every press and launches the installer only when the store is
		// absent.
		isDingaInstalled = DingaStorePlugin.IsDingaInstalled();
		if(!isDingaInstalled)
		{
			DingaStorePlugin.LaunchDingaStoreInstaller();
		}
		else
		{
			Debug.Log("Dingastore already installed in the system");
		}
	}

	/// <summary>
	/// Every initialisation event, whatever its type or message, shows the same not-initialised
	/// toast.
	/// </summary>
	protected override void OnInitialisationEvent(DingaStoreEventType type, string strMessage)
	{
		DingaStorePlugin.ShowToast("DRM not initialised yet. Please call init function first.");
	}
}
