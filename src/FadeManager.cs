/*
 * Starts as an opaque cover that fades away one second after it wakes, then broadcasts
 * "LevelLoadedCompletely" with true. FadeIn and FadeOut map to Show and Hide.
 */
using UnityEngine;
using DG.Tweening;
using AldaRex;

public class FadeManager : HUDBox {

    #region Static VARS
    private static FadeManager s_Instance;
    public static FadeManager instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(FadeManager)) as FadeManager;
                if (s_Instance == null) {
                    Debug.Log("Could not locate an FadeManager object. \n You have to have exactly one FadeManager in the scene.");
                }
            }
            return s_Instance;
        }
    }
    void OnApplicationQuit() {
        s_Instance = null;
    }
    #endregion

    #region Variables
    public GameObject objQuad;
    #endregion
    #region Default Functions
    protected override void Awaked() {
        // curAlpha is set together with alpha so the hide tween starts from full opacity. With
        // bHideOnStart set, HUDBox.Awake hides right after this.
        canvasGroup.alpha = 1;
        curAlpha = 1;
        Invoke("FadeOut", 1);
    }
    #endregion

    public void FadeOut() {
        Hide();
    }

    public void FadeIn() {
        Show();
    }

    protected override void onShowed() {

    }

    /// <summary>
    /// Replaces the base handler, so bActive is not cleared and the children are not deactivated
    /// after the fade.
    /// </summary>
    protected override void onHided() {
        Messenger<bool>.Invoke("LevelLoadedCompletely", true);
    }

}
