/*
 * Scene singleton, found lazily and cleared on quit. Its only behaviour is showing a warning box
 * when PR_Events reports a failed player refresh; the bool argument is ignored.
 */
using UnityEngine;
using AldaRex;

public class PR_GameManager : MonoBehaviour
{
	private static PR_GameManager s_Instance;
	public static PR_GameManager instance
	{
		get{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(PR_GameManager)) as PR_GameManager;
				
				if (s_Instance == null)
					Debug.Log ("Could not locate an PR_GameManager object. \n You have to have exactly one PR_GameManager in the scene.");
			}
			
			return s_Instance;
		}
	}

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Start()
    {

    }

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps a disabled manager from showing
		// the box.
		PR_Events.onPlayerRefreshFailed += onPlayerRefreshFailed;
	}

	void OnDisable()
	{
		PR_Events.onPlayerRefreshFailed -= onPlayerRefreshFailed;
	}

	void onPlayerRefreshFailed(bool val)
	{
		Box_Message.instance.Show(gameObject, "ID_Warning", "ID_FailedToSync", MessageBoxType.OK, 0, true);
	}
}
