/*
 * Shows a loading screen over an asynchronous scene load. StartLoading records the game type,
 * shows the box and starts LoadLevelAsync, which hides the box one second after loading finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingBox : HUDBox {

    #region Static VARS
    private static LoadingBox s_Instance;
    public static LoadingBox instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(LoadingBox)) as LoadingBox;
                if (s_Instance == null) {
                    Debug.Log("Could not locate an LoadingBox object. \n You have to have exactly one LoadingBox in the scene.");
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
    AsyncOperation async = null;
    GameType gameType;
    int index;
    #endregion

    #region Default Functions
    public void StartLoading(GameType gameType, int index)
    {        
        this.gameType = gameType;
        this.index = index;
        
        GlobalVariables.gameType = gameType;
        Show();
        StartCoroutine(LoadLevelAsync());
    }

    IEnumerator LoadLevelAsync()
    {
        // The one-second wait lets the 0.3-second show fade finish before loading begins. index is
        // passed to SceneManager.LoadSceneAsync as a build index.
        yield return new WaitForSeconds(1);
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(index);
        yield return async;


        Debug.Log("Loading complete");
        Invoke("Hide", 1);
    }
    #endregion
}
