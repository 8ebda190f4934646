using UnityEngine;
using AldaRex;

/// <summary>
/// One item of Box_Shop: title, description and price of an in-app purchase. A tap makes it the
/// current purchase; with the Belverex phone bill chosen as the payment it asks for the phone
/// number (Box_PhoneNumber), otherwise it goes to the store purchase.
/// </summary>
public class ShopItem : PoolObject
{
    public UI_Button btnItem;
    public FontSelector txtTitle;
    public FontSelector txtDescription;
    public FontSelector txtPrice;

    PR_IAP iap;

    protected override void Started()
    {
        btnItem.AddEventListener(gameObject, "onItemClicked");
    }

    public void Initialise(PR_IAP iap)
    {
        this.iap = iap;
        txtTitle.SetText(PR_Utility.EncodeString(iap.localised_title), false);
        txtDescription.SetText(PR_Utility.EncodeString(iap.localised_description), false);
        txtPrice.SetText(string.Format("{0} Ks", iap.localised_price), false, true);
    }

    void onItemClicked()
    {
        GlobalVariables.curIAP = iap;

        if (GlobalVariables.telecom != null && GlobalVariables.telecom.type == "belverex")
        {
            Box_Shop.instance.Hide();
            Box_PhoneNumber.instance.Show(TelecomType.Belverex, GlobalVariables.User.ph_belverex);
        }
        else
        {
            PR_IAPManager.instance.PurchaseIAP(iap, 0);
        }
    }
}
