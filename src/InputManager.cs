/*
 * Turns touches into screen-level messages sent through Messenger, skipping touches that start
 * over UI. Each frame, Update runs only the mobile path. A new touch is raycast through the
 * EventSystem and ignored if any hit carries the UI tag. Otherwise it sends ClickOnEmptyArea with
 * the finger id and screen position. Ended and cancelled touches both send CancelledOnScreen with
 * a world position from cam3D. TouchInfo is the payload for these messages.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class TouchInfo {
    public GameObject objGame;
    public Vector3 touchPos;
    public int touchIndex;
}

public class InputManager : MonoBehaviour {
    private static InputManager s_Instance;
    public static InputManager instance{
		get {
			if (s_Instance == null){
				s_Instance = FindObjectOfType(typeof(InputManager)) as InputManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an InputManager object. \n You have to have exactly one InputManager in the scene.");
			}
			return s_Instance;
		}
	}
	

	private void OnApplicationQuit () 
	{
		s_Instance = null;
	}
    public Camera cam2D;
    public Camera cam3D;

    public Vector3 curTouchPos { get; set;}
    int layerBitMask = 1;
    int layerBitMask2D = 1;

    GameObject lastTouchedObj = null;
    Plane plane = new Plane(Vector3.up, Vector3.up);
    
    void Awake () {
        // Awake reads cam3D, so the camera must be assigned in the inspector before this object
        // wakes.
        layerBitMask = cam3D.cullingMask;
        layerBitMask2D = LayerMask.NameToLayer("UI");
    }
    void Update () {
        UpdateMobileInput();
    }

    /// <summary>
    /// Mouse variant. Releasing the right button sends ClickedOnScreen with the screen position.
    /// Pressing the left button raycasts the EventSystem and sends either ClickedOnScreen or
    /// ClickOnEmptyArea with a cam3D world position.
    /// </summary>
    void UpdateStandaloneInput () {
        if (Input.GetMouseButtonUp(1)) {
            TouchInfo info = new TouchInfo();
            info.touchIndex = 0;
            info.touchPos = Input.mousePosition;
            Messenger<TouchInfo>.Invoke("ClickedOnScreen", info);
        }

        if (Input.GetMouseButtonDown(0)) {
            TouchInfo info = new TouchInfo();
            info.touchIndex = 0;
            curTouchPos = cam3D.ScreenToWorldPoint(Input.mousePosition);
            info.touchPos = curTouchPos;
            
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.position = Input.mousePosition;
            List<RaycastResult> raycastResults = new List<RaycastResult>();

            EventSystem.current.RaycastAll (eventData, raycastResults);

            // More than one result is required, so a single raycast hit still counts as an empty
            // area.
            if (raycastResults.Count > 1) {
                Messenger<TouchInfo>.Invoke("ClickedOnScreen", info);
                return;
            } else {
                Messenger<TouchInfo>.Invoke("ClickOnEmptyArea", info);
                return;
            }               
        } else if (Input.GetMouseButton(0)) {
        } else if (Input.GetMouseButtonUp(0)) {
        }
    }
    void UpdateMobileInput () {
        int i = 0;
            if (Input.touchCount > 0) {

            foreach (Touch touch in Input.touches) {
            switch (touch.phase) {
            case TouchPhase.Began:
                PointerEventData eventData = new PointerEventData (EventSystem.current);
                eventData.position = touch.position;
                List<RaycastResult> raycastResults = new List<RaycastResult>();

                EventSystem.current.RaycastAll (eventData, raycastResults);

                bool bOverUI = false;
                foreach(RaycastResult obj in raycastResults) {
                // One UI-tagged result is enough to mark the touch as over UI, whatever the hit
                // order.
                if (obj.gameObject.tag == "UI") bOverUI = true;
                }
                // This break leaves the switch, not the loop, so the remaining touches are still
                // processed.
                if (bOverUI) break;

                TouchInfo info = new TouchInfo ();
                info.touchIndex = touch.fingerId;

                // Began sends the raw screen position, while Canceled and Ended convert to world
                // space with cam3D, so receivers get different coordinate spaces.
                info.touchPos = touch.position; 
                Messenger<TouchInfo>.Invoke ("ClickOnEmptyArea", info); 
                break;
            case TouchPhase.Canceled:
                TouchInfo infoCanceled = new TouchInfo ();
                infoCanceled.touchIndex = touch.fingerId;
                
                infoCanceled.touchPos = cam3D.ScreenToWorldPoint (touch.position);
                Messenger<TouchInfo>.Invoke ("CancelledOnScreen", infoCanceled);
                break;
            case TouchPhase.Ended:
                TouchInfo info1 = new TouchInfo ();
                info1.touchIndex = touch.fingerId;

                info1.touchPos = cam3D.ScreenToWorldPoint (touch.position);
                // Ended reuses the CancelledOnScreen message, so listeners cannot tell a lifted
                // finger from a cancelled touch.
                Messenger<TouchInfo>.Invoke ("CancelledOnScreen", info1);
                break;
            default:
                break;
            }
            i++;
            }
        }
    }
}
