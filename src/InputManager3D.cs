/*
 * Raycasts touches into the 3D scene and reports them to the hit objects via SendMessage and to
 * global listeners via Messenger. Update runs only the mobile path, which handles just the first
 * entry of Input.touches per frame because the loop body ends with a break. First, the touch ray
 * sends HoldOnObject3D to the collider it hits and remembers that object; when the ray misses, the
 * remembered object gets ExitOnObject3D and is forgotten. The touch phase then adds the click,
 * move or end messages.
 */
using UnityEngine;

public class TouchInfo3D {
    public GameObject objGame;
    public Vector3 touchPos;
    public int touchIndex;
}

public class InputManager3D : MonoBehaviour {
    private static InputManager3D s_Instance;
    public static InputManager3D instance{
		get {
			if (s_Instance == null){
				s_Instance = FindObjectOfType(typeof(InputManager3D)) as InputManager3D;
				if (s_Instance == null)
					Debug.Log("Could not locate an InputManager3D object. \n You have to have exactly one InputManager3D in the scene.");
			}
			return s_Instance;
		}
	}
	

	private void OnApplicationQuit () 
	{
		s_Instance = null;
	}
    public Camera cam;
    public Camera cam2D;

    public Vector3 curTouchPos { get; set;}
    /// <summary>
    /// Raycasts only hit the layers the main camera renders; the mask is copied from
    /// cam.cullingMask in Awake.
    /// </summary>
    int layerBitMask = 1;

    /// <summary>
    /// The object currently receiving hold messages. Every path that clears it sends ExitOnObject3D
    /// first, so each hold ends with one exit.
    /// </summary>
    GameObject lastTouchedObj = null;
    
    void Awake () {
        layerBitMask = cam.cullingMask;
        // Replaces any inspector value with the camera found by the Camera_UI tag. Fails with an
        // exception if no object carries that tag.
        cam2D = GameObject.FindGameObjectWithTag("Camera_UI").GetComponent<Camera>();
    }
    void Update () {
        UpdateMobileInput();
    }

    void UpdateStandaloneInput () {
        RaycastHit hit;
        // Uses a ray length of 200 and the culling mask. The ray is cast once per call and its
        // result is shared by every button branch below.
        bool rayhit = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 200, layerBitMask); 
        
        if (Input.GetMouseButtonUp(1)) {
            TouchInfo3D info = new TouchInfo3D();
            info.touchIndex = 0;
            info.touchPos = Input.mousePosition;
            Messenger<TouchInfo3D>.Invoke("RightClickedOnScreen3D", info);
        }
        if (Input.GetMouseButtonDown(0)) {
            TouchInfo3D info = new TouchInfo3D();
            info.touchIndex = 0;
            info.touchPos = Vector3.zero;
            // A left press that hits nothing sends no message.
            if (hit.collider!=null) {
                info.touchPos = hit.point;
                hit.collider.gameObject.SendMessage("ClickedOnObject3D", info, SendMessageOptions.DontRequireReceiver);
                return;          
            }  
        } else {
            if (Input.GetMouseButton(0)) {
                if (rayhit) {
                    if (hit.collider != null) {
                        TouchInfo3D touchInfo = new TouchInfo3D();
                        touchInfo.touchIndex = 0;
                        touchInfo.touchPos = hit.point;
                        hit.collider.gameObject.SendMessage("HoldOnObject3D", touchInfo, SendMessageOptions.DontRequireReceiver);
                        lastTouchedObj = hit.collider.gameObject;
                    }
                } else if (lastTouchedObj != null) {
                    lastTouchedObj.SendMessage("ExitOnObject3D", SendMessageOptions.DontRequireReceiver);
                    lastTouchedObj = null;
                }
                curTouchPos = cam.ScreenToWorldPoint (Input.mousePosition);
                Messenger<Vector2>.Invoke("HoldOnScreen3D", Input.mousePosition);
                return;
            } else if (Input.GetMouseButtonUp(0)) {
                curTouchPos = cam.ScreenToWorldPoint (Input.mousePosition);
                TouchInfo3D info1 = new TouchInfo3D ();
                info1.touchIndex = 0;
                // When the ray missed, hit.point here is the default zero vector.
                info1.touchPos = hit.point;
                Messenger<TouchInfo3D>.Invoke ("CancelledOnScreen3D", info1);
                if (lastTouchedObj != null) {
                    info1.touchPos = hit.point;
                    lastTouchedObj.SendMessage("ExitOnObject3D", SendMessageOptions.DontRequireReceiver);
                    lastTouchedObj = null;
                }
            }
        }
    }
    void UpdateMobileInput () {
        if (Input.touchCount > 0) {

            foreach (Touch touch in Input.touches) {
            RaycastHit hit;
            Ray ray3d = cam.ScreenPointToRay (touch.position);
            curTouchPos = touch.position;
            curTouchPos = cam.ScreenToWorldPoint (Input.mousePosition);
            // The range is the camera's far clip plane, so anything the camera can draw on the
            // masked layers can be hit.
            if (Physics.Raycast(ray3d, out hit, cam.farClipPlane, layerBitMask)) {
                if (hit.collider != null) {
                    TouchInfo3D touchInfo = new TouchInfo3D();
                    touchInfo.touchIndex = touch.fingerId;
                    // The hold payload carries curTouchPos as set above, not hit.point.
                    touchInfo.touchPos = curTouchPos;
                    hit.collider.gameObject.SendMessage("HoldOnObject3D", touchInfo, SendMessageOptions.DontRequireReceiver);
                    lastTouchedObj = hit.collider.gameObject;
                }
            } else if (lastTouchedObj != null) {
                lastTouchedObj.SendMessage("ExitOnObject3D", SendMessageOptions.DontRequireReceiver);
                lastTouchedObj = null;
            }
            switch (touch.phase) {
            case TouchPhase.Began:
                // The raycast is repeated here. If it hits, the object receives both
                // HoldOnObject3D (above) and ClickedOnObject3D in the same frame.
                Physics.Raycast(ray3d, out hit, cam.farClipPlane, layerBitMask);
                TouchInfo3D info = new TouchInfo3D ();
                info.touchIndex = touch.fingerId;
                curTouchPos = cam.ScreenToWorldPoint (touch.position);
                // The cast to Vector2 drops z, so the payload holds the world x and y with z set
                // to 0.
                info.touchPos = (Vector2)curTouchPos;
                
                if (hit.collider != null) hit.collider.gameObject.SendMessage("ClickedOnObject3D", info, SendMessageOptions.DontRequireReceiver);
                // ClickedOnScreen3D is sent for every began touch, hit or not.
                Messenger<TouchInfo3D>.Invoke ("ClickedOnScreen3D", info); 
                break;
            case TouchPhase.Moved:
                // Moved sends the screen-space delta since the last frame, not a position.
                Messenger<Vector2>.Invoke("MovedOnArea3D", touch.deltaPosition);
                break;
            case TouchPhase.Canceled:
                TouchInfo3D infoCanceled = new TouchInfo3D ();
                infoCanceled.touchIndex = touch.fingerId;
                
                infoCanceled.touchPos = cam.ScreenToWorldPoint (touch.position);
                Messenger<TouchInfo3D>.Invoke ("CancelledOnScreen3D", infoCanceled);
                if (lastTouchedObj != null) {
                    lastTouchedObj.SendMessage("ExitOnObject3D", SendMessageOptions.DontRequireReceiver);
                    lastTouchedObj = null;
                }
                break;
            case TouchPhase.Ended:
                TouchInfo3D info1 = new TouchInfo3D ();
                info1.touchIndex = touch.fingerId;

                info1.touchPos = cam.ScreenToWorldPoint (touch.position);
                // Ended shares the CancelledOnScreen3D message with Canceled, and both also send
                // the exit message to a held object.
                Messenger<TouchInfo3D>.Invoke ("CancelledOnScreen3D", info1);
                if (lastTouchedObj != null) {
                    lastTouchedObj.SendMessage("ExitOnObject3D", SendMessageOptions.DontRequireReceiver);
                    lastTouchedObj = null;
                }
                break;
            default:
                break;
            }
            break;
            }
        }
    }
}
