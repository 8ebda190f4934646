/*
 * Scene singleton that makes sure a copy of the ManageResources prefab exists, and logs pause
 * changes.
 */
using UnityEngine;

public class PR_ResourcesManager : MonoBehaviour {
    private static PR_ResourcesManager s_Instance;
    public static PR_ResourcesManager instance{
		get {
			if (s_Instance == null){
				s_Instance = FindObjectOfType(typeof(PR_ResourcesManager)) as PR_ResourcesManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
			}
			return s_Instance;
		}
	}
	

	private void OnApplicationQuit () 
	{
		s_Instance = null;
	}
    
    public GameObject ManageResources;
    void Awake () {    
        // Checks both the clone name that Instantiate gives and the plain name, so an existing
        // copy of either kind prevents a second one. This relies on the prefab's root being named
        // MyManagedResources.
        if (GameObject.Find ("MyManagedResources(Clone)") == null && GameObject.Find ("MyManagedResources") == null)
        {
            Debug.Log("Creating resource manager");
            Instantiate (ManageResources);
        }else
        {
            Debug.Log("Creating a new managed resource");
        }
    }

    void OnApplicationFocus (bool hasFocus) {
    }

    void OnApplicationPause(bool pauseStatus) {
        Debug.Log("Paused : " + pauseStatus.ToString());
    }
}
