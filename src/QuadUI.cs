using UnityEngine;

/// <summary>
/// Touch input for the quads of the game scenes (answer boxes, drag items, the tutorial hand).
/// curTouchPos follows the first touch in world space. When a touch begins on a collider, that
/// object gets "OnClicked" with a TouchInfo; when the touch ends it gets "OnReleased".
/// </summary>
public class QuadUI : MonoBehaviour
{
    private static QuadUI s_Instance = null;
    public static QuadUI instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(QuadUI)) as QuadUI;
                if (s_Instance == null)
                    Debug.Log("Could not locate an QuadUI object. \n You have to have exactly one QuadUI in the scene.");
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    public Camera cam;

    public Vector3 curTouchPos { get; set; }

    GameObject objClicked = null;

    void Awake()
    {
        if (cam == null)
            cam = Camera.main;
    }

    void Update()
    {
        if (Input.touchCount == 0 || cam == null)
            return;

        Touch touch = Input.touches[0];
        curTouchPos = cam.ScreenToWorldPoint(touch.position);

        switch (touch.phase)
        {
            case TouchPhase.Began:
                RaycastHit hit;
                if (Physics.Raycast(cam.ScreenPointToRay(touch.position), out hit, cam.farClipPlane, cam.cullingMask))
                {
                    TouchInfo info = new TouchInfo();
                    info.objGame = hit.collider.gameObject;
                    info.touchPos = curTouchPos;
                    info.touchIndex = touch.fingerId;

                    objClicked = hit.collider.gameObject;
                    objClicked.SendMessage("OnClicked", info, SendMessageOptions.DontRequireReceiver);
                }
                break;

            case TouchPhase.Ended:
            case TouchPhase.Canceled:
                if (objClicked != null)
                    objClicked.SendMessage("OnReleased", SendMessageOptions.DontRequireReceiver);
                objClicked = null;
                break;
        }
    }
}
