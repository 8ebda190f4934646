/*
 * Builds the list of telecom payment providers from the configured JSON. Each entry is filtered by
 * platform and by the device's network country, and a ProviderItem is spawned for each entry that
 * passes. The items from the previous Show are despawned first, so the list is rebuilt on every
 * Show.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;
using AldaRex;

public class Box_PaymentProviders : HUDBox
{
	public FontSelector txtTitle;

	public FontSelector txtAmount;

	public Transform parentItems;

	private ArrayList providerList = new ArrayList();

	private PR_IAP curIAP;

	private static Box_PaymentProviders s_Instance = null;

	public static Box_PaymentProviders instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_PaymentProviders)) as Box_PaymentProviders;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
				}
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}

    protected override void onBack()
    {
        Hide();
    }
    public void Show(string id, string gid)
	{				
		base.Show ();

		InitiliseTelecomPayments ();	
	}

	private void ClearProvideritems()
	{
		// Also hides the busy indicator, because each rebuild starts from here.
		Box_BusyIndicator.instance.Hide ();

		foreach (ProviderItem item in providerList)
		{
			item.DeSpawn ();
		}

		providerList.Clear ();
	}

	public override void Hide ()
	{
		base.Hide ();
	}

	public void HideOnly()
	{
		base.Hide ();
	}

	private void InitiliseTelecomPayments ()
	{
		ClearProvideritems ();

		JArray telecomPayments = MyConfigurationsManager.instance.GetTelcomPayments ();

		// The device's network country code is compared against each provider's network_codes and
		// excluded_network_codes lists.
		string networkCode = PR_NativeWrapper.NetworkCountryISO;

		foreach (JToken item in telecomPayments)
		{
			PR_Telecom telecomModel = new PR_Telecom ((JObject)item);

			bool bCanShow = false;

			// An entry matches when it lists "android", includes the current country and does not
			// exclude it.
			if (telecomModel.platforms.Contains("android") && telecomModel.network_codes.Contains (networkCode) && ! telecomModel.excluded_network_codes.Contains(networkCode))
			{
				bCanShow = true;
			}

			if (PR_Config.instance.bTestPayments)
				bCanShow = true;

			// && binds tighter than ||, so this reads bTestPayments || (published && bCanShow). In
			// test mode every entry is shown. Otherwise an entry must be both published and
			// matching.
			if (PR_Config.instance.bTestPayments || telecomModel.published && bCanShow)
			{
				if (bCanShow)
				{
					ProviderItem providerItem = SpawnManager.instance.SpawnProviderItem ();
					providerItem.Initialise (telecomModel);

					providerItem.transform.SetParent (parentItems, false);
					providerItem.transform.localPosition = new Vector3 (0f, 0f, 0f);
					providerItem.transform.localScale = new Vector3 (1f, 1f, 1f);

					providerList.Add (providerItem);
				}
			}
		}
	}
}
