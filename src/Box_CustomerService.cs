/*
 * Shows a customer-service panel whose four buttons open a Facebook page, open a Facebook chat or
 * call one of two phone numbers. Each Show fetches the entry list from the configuration manager
 * and shows buttons by how many entries there are. The handlers read that same list by fixed
 * index: entry 0 for both Facebook actions, and entries 1 and 2 for the calls. The button order,
 * the list order and the handler indices must therefore agree.
 */
using AldaRex;
using System.Collections.Generic;
using UnityEngine;
public class Box_CustomerService : HUDBox {
  
  private static Box_CustomerService s_Instance;
  public UI_Button[] btnCustomerServices;
  /// <summary>
  /// This list is replaced on every Show, and it stays empty until the first one.
  /// </summary>
  private List<string> numberLists = new List<string>();

  public static Box_CustomerService instance
  {
    get
    {
      if(s_Instance == null)
      {
        // The instance is found lazily by scene search and cached, and it stays null if no such
        // object exists.
        s_Instance = FindObjectOfType(typeof(Box_CustomerService)) as Box_CustomerService;
        if (s_Instance == null)
          Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
          
      }
      return s_Instance;
    }
  }

  void OnApplicationQuit()
  {
    // Clearing the cache keeps a stale reference from outliving the scene.
    s_Instance = null;
  }
	//-------------------------------------------------------
	protected override void Started()
	{
    // Each handler is bound by its method-name string, so button slots 0 to 3 are fixed to page,
    // chat, phone 1 and phone 2.
    btnCustomerServices[0].AddEventListener(this.gameObject, "onFacebookPage", "onSelectionChanged");
    btnCustomerServices[1].AddEventListener(this.gameObject, "onFacebookChat", "onSelectionChanged");
    btnCustomerServices[2].AddEventListener(this.gameObject, "onCallPhone01", "onSelectionChanged");
    btnCustomerServices[3].AddEventListener(this.gameObject, "onCallPhone02", "onSelectionChanged");
	}
  
	//--------------------------------------------------------
	public override void Show()
	{
		base.Show ();
    numberLists = MyConfigurationsManager.instance.GetCustomerServiceNumbers();

    // Hiding every button first keeps slots beyond the current entry count hidden.
    foreach (UI_Button btn in btnCustomerServices) btn.gameObject.SetActive(false);

    int i = 0;
    // For example, with two entries the page, chat and first phone buttons show, and the second
    // phone button stays hidden.
    btnCustomerServices[0].gameObject.SetActive(numberLists.Count > 0);
    foreach (string number in numberLists)
    {
      btnCustomerServices[i + 1].gameObject.SetActive(true);
      // Each entry activates the button after its index (entry 0 the chat button; the page button
      // shows with it). Entry 0 is an id rather than a label, so text is set from entry 1 on.
      if(i > 0) btnCustomerServices[i + 1].SetText(number, false, ELanguage.English, false);
      i++;
    }
	}

  private void onFacebookPage()
  {
    Application.OpenURL("fb://page/" + numberLists[0]);
  }

  private void onFacebookChat()
  {
    Application.OpenURL("fb://messaging/" + numberLists[0]);
  }

  private void onCallPhone01()
  {
    // A call is placed only when the permission check passes.
    if (PermissionsManager.instance.CanCallPhone()) PR_NativeWrapper.CallPhone(numberLists[1], true);
  }

  private void onCallPhone02()
  {
    if (PermissionsManager.instance.CanCallPhone()) PR_NativeWrapper.CallPhone(numberLists[2], true);
  }
}
