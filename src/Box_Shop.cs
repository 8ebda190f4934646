/*
 * A shop panel listing subscription in-app purchases. On each Show it despawns the previous
 * ShopItems and spawns one per configured entry under parentItems. Back closes the shop and opens
 * the payment provider list.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using UnityEngine.UI;
using AldaRex;

public class Box_Shop : HUDBox
{
	private static Box_Shop s_Instance = null;
	public  static Box_Shop instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_Shop)) as Box_Shop;				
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

	ArrayList itemsList = new ArrayList();
	public RectTransform parentItems;

	/// <summary>
	/// Despawns and forgets the old items first, so repeated Shows do not stack duplicates.
	/// </summary>
	private void LoadItems(ShopItemType type)
	{
		foreach (ShopItem item in itemsList)
		{
			item.DeSpawn ();
		}

		itemsList.Clear ();

		JArray raw = MyConfigurationsManager.instance.GetIAPList (type);

		foreach (JToken item in raw)
		{			
			PR_IAP iap = new PR_IAP((JObject)item);			
			ShopItem obj = SpawnManager.instance.SpawnShopItem (Vector3.zero);
			obj.Initialise (iap);

			// SetParent with worldPositionStays false, plus a zero position and unit scale, places
			// each item in the layout's own space.
			obj.transform.SetParent (parentItems, false);
			obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			itemsList.Add (obj);
		}
	}

	public override void Show ()
	{
		base.Show ();

		Debug.Log ("Showing Box Shop");

		// Only this overload initialises the IAP manager; Show(bool) loads items without it.
		PR_IAPManager.instance.InitialiseIAP ();

		LoadItems (ShopItemType.Subscriptions);
	}

	private bool bHideOnly = false;

	public override void Show (bool bHideOnly)
	{
		base.Show ();
		
		this.bHideOnly = bHideOnly;

		LoadItems (ShopItemType.Subscriptions);
	}

    protected override void onBack()
    {
        Hide();

		// Reopens the providers list with a fixed ID and the chat public ID, then resets
		// bHideOnly.
		Box_PaymentProviders.instance.Show ("UID001", PR_Config.instance.ChatPublicID);

		bHideOnly = false;
    }

	private bool bInitialised = false;
}
