/*
 * Turns the enter action into a switch to the full-version offer: pressing enter closes this box
 * and shows Box_FullVersion.
 */
using UnityEngine;
using UnityEngine.UI;
using AldaRex;
using System.Xml.Serialization;

public class Box_TrialEnded : HUDBox {

    #region Static VARS
    private static Box_TrialEnded s_Instance;
    public static Box_TrialEnded instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(Box_TrialEnded)) as Box_TrialEnded;
                if (s_Instance == null) {
                    Debug.Log("Could not locate an Box_TrialEnded object. \n You have to have exactly one Box_TrialEnded in the scene.");
                }
            }
            return s_Instance;
        }
    }
    void OnApplicationQuit() {
        s_Instance = null;
    }
    #endregion

    #region Default Functions
    protected override void Started() {
        base.Started();
    }
    #endregion

    protected override void onEnter() {
        // base.onEnter raises onHUDClicked first, so its subscribers run before the boxes switch.
        base.onEnter();
        Hide();
        Box_FullVersion.instance.Show();
    }
}
