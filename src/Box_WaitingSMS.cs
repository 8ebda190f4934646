/*
 * Shows a waiting screen and then reports any gems gained. Show hides the back button, brings it
 * back after seven seconds and closes the box by itself after ten. Closing records the gem count
 * and requests fresh player info, and callBackRefresh compares the two counts.
 */
using UnityEngine;
using AldaRex;
using DG.Tweening;

public class Box_WaitingSMS : HUDBox {

    #region Static VARS
    private static Box_WaitingSMS s_Instance;
    public static Box_WaitingSMS instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(Box_WaitingSMS)) as Box_WaitingSMS;
                if (s_Instance == null) {
                    Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
                }
            }
            return s_Instance;
        }
    }
    void OnApplicationQuit()
    {
        s_Instance = null;
    }
    #endregion

    #region Variables
    long oldGems;
    #endregion

    #region Default Functions
    public override void Show() {
        base.Show();
        // Both tweens are queued at once: the shrink takes 0.5 seconds and the grow waits 7
        // seconds, so the back button is hidden for about 7 seconds.
        btnBack.transform.DOScale(0, 0.5f).SetEase(Ease.OutQuart);
        btnBack.transform.DOScale(1, 0.5f).SetDelay(7).SetEase(Ease.OutQuart);

        Invoke("onBack", 10);
    }
    protected override void onBack() {
        // Cancels the 10-second timer so that a manual back or Escape does not run the refresh a
        // second time.
        CancelInvoke("onBack");
        base.onBack();

        oldGems = GlobalVariables.Player.gems;
        PR_Player.GetPlayerInfo("", callBackRefresh);
    }
    protected int callBackRefresh(WWW www) {
        if (string.IsNullOrEmpty(www.error)) {
            int statusCode = -1;
            object jData = PR_Resource.LoadJData(www.text, out statusCode);
            if (statusCode == 200) {
                // Reads the gem count again after the response is loaded. With 100 before and 150
                // now, 50 is shown; zero or a drop shows nothing.
                long deltaGems = GlobalVariables.Player.gems - oldGems;
                if (deltaGems > 0) {
                    Box_Message.instance.Show(gameObject, Localisation.instance.GetText("ID_Congratulations"), string.Format(Localisation.instance.GetText("ID_GemsAddeed"), deltaGems), MessageBoxType.OK, 0, false);
                }
            }
            else {
                Box_Message.instance.Show(null, "ID_Warning", "ID_OutOfSync", MessageBoxType.OK, 1);
            }

        }
        return 0;
    }
    #endregion
}
