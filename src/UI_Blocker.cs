/*
 * Persistent input blocker reached through a lazy singleton. TurnOn enables a BoxCollider and
 * makes a CanvasGroup opaque and raycast-blocking; TurnOff reverses both. Start marks the object
 * DontDestroyOnLoad, so the same blocker carries across scene loads.
 */
using UnityEngine;

public class UI_Blocker : MonoBehaviour
{
    private static UI_Blocker s_Instance = null;
    public static UI_Blocker instance
    {
        // Searches the scene with FindObjectOfType on first access and caches the result. If none
        // exists it logs and returns null, and later accesses search again.
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType( typeof(UI_Blocker) ) as UI_Blocker;
                if(s_Instance == null)
                {
                    Debug.Log( "Could not locate an UI_Blocker object. \n You have to have exactly one UI_Blocker in the scene." );
                }
            }
            
            return s_Instance;
        }
    }
    
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    public BoxCollider collisionObject;
    public CanvasGroup mainUIBlocker;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void TurnOn()
    {
        // Either part may be left unassigned; a missing one is skipped.
        if(collisionObject)
        {
            collisionObject.enabled = true;
        }

        if(mainUIBlocker != null)
        {
            mainUIBlocker.alpha = 1.0f;
            mainUIBlocker.blocksRaycasts = true;
            mainUIBlocker.interactable = true;
        }
    }

    public void TurnOff()
    {
        if(collisionObject)
        {   
            collisionObject.enabled = false;
        }

        if(mainUIBlocker != null)
        {
            // With alpha 0 and blocksRaycasts false, the group is invisible and clicks pass
            // through to the UI beneath.
            mainUIBlocker.alpha = 0.0f;
            mainUIBlocker.blocksRaycasts = false;
            mainUIBlocker.interactable = false;
        }
    }
}
