using UnityEngine;
using AldaRex;

/// <summary>
/// One item of Box_Shop: title, description and price of an in-app purchase. A tap makes it the
/// current purchase and pays for it: on the HiyPay web page when HiyPay was the provider chosen,
/// otherwise by phone bill (Box_PaymentMode).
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
        Box_Shop.instance.Hide();

        if (GlobalVariables.telecom != null && GlobalVariables.telecom.type == "hiypay")
        {
            HiyPay.instance.MakePayment(GlobalVariables.telecom);
        }
        else
        {
            Box_PaymentMode.instance.Show((int)iap.localised_price, iap.credits, ShopItemType.Subscriptions);
        }
    }
}
