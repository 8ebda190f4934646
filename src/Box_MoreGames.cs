/*
 * Shows a list of other games when the box opens: it raises a busy indicator and requests
 * advertisements, and the callback fills the list. The callback hides the indicator, shows an
 * error message if the request failed, or else replaces the old items with one spawned item per ad
 * that is not installed. The box is found through a lazily cached scene instance, and going back
 * opens the main menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class Box_MoreGames : HUDBox {

    private static Box_MoreGames s_Instance = null; 
    public static Box_MoreGames instance { 
        get { 
            // Searches the scene only on first access and caches the result; returns null if no
            // instance exists.
            if(s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(Box_MoreGames)) as Box_MoreGames;
                if (s_Instance == null)
                    Debug.Log ("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene."); 
            } 
            return s_Instance; 
        } 
    } 

    void OnApplicationQuit () { 
        // Dropping the cached reference at quit makes a later access search the scene again.
        s_Instance = null; 
    }

    public Transform parentItem;
    public List<MoreGameItem> itemList = new List<MoreGameItem>();

    public override void Show() {
        base.Show ();
        // The indicator stays up until callbackAdvertisements hides it.
        Box_BusyIndicator.instance.Show ();
        AldaRex.PR_Advertisement.LoadAdvertisements(callbackAdvertisements);
    }

    protected override void onBack () {
        base.onBack ();

        MainMenuManager.instance.CreateMenu (MenuType.MainMenu);
    }

    int callbackAdvertisements (WWW www) {     
        Box_BusyIndicator.instance.Hide ();
        if(!string.IsNullOrEmpty(www.error)) {	
            Box_Message.instance.Show(gameObject,
                "ID_Error",
                "ID_ConnectionError",
                MessageBoxType.OK, 0, true);
            // On error the previously shown items are kept.
            return 0;
        }

        // Old items are despawned before the list is cleared, so repeated Show calls do not stack
        // duplicates.
        foreach (MoreGameItem item in itemList) 
            item.DeSpawn ();

        itemList.Clear ();

        int status = -1;
        var adArray = AldaRex.PR_Resource.LoadJDataArray (www.text, out status);
        if(status == (int)StatusCodeType.Status200_OK) {
            foreach(Newtonsoft.Json.Linq.JToken item in adArray) {
                AldaRex.PR_Advertisement ad = new AldaRex.PR_Advertisement((Newtonsoft.Json.Linq.JObject) item);  
                // Ads for games already installed get no item.
                if(!ad.IsInstalled) {
                    MoreGameItem moreGameItem = SpawnManager.instance.SpawnMoreGameItem (parentItem);
                    moreGameItem.Initialise (ad);
                    itemList.Add (moreGameItem);
                }
            }
        }
        return 0;
    }

    protected override void OnScriptEnable() {
    }

    protected override void OnScriptDisable() {
    }
}
