using UnityEngine;
using AldaRex;

/// <summary>
/// One advertised game in Box_MoreGames: its title, description and icon. A tap counts the click
/// and opens the game's store page.
/// </summary>
public class MoreGameItem : PoolObject
{
    public UI_Button btnItem;
    public UI_Image imgIcon;
    public FontSelector txtTitle;
    public FontSelector txtDescription;

    PR_Advertisement advertisement;

    protected override void Started()
    {
        btnItem.AddEventListener(gameObject, "onItemClicked");
    }

    public void Initialise(PR_Advertisement ad)
    {
        advertisement = ad;
        txtTitle.SetText(PR_Utility.EncodeString(ad.localised_title), false);
        txtDescription.SetText(PR_Utility.EncodeString(ad.localised_description), false);
        imgIcon.LoadImage(PR_Utility.ParseString(ad.images, "icon", false), false);
    }

    void onItemClicked()
    {
        advertisement.IncreaseClickCountInternal(1);
        Application.OpenURL(advertisement.GetDownloadLink());
    }
}
