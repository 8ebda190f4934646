using UnityEngine;

/// <summary>
/// Wraps a tk2dButton. Awake caches the tk2dButton and FontSelector on the same GameObject.
/// AddEventListener sets the button's target object and message name, so a click sends that message
/// to the target.
/// </summary>
public class QuadButton : MonoBehaviour 
{
    public Transform SpawnPoint;

    public EasyFontTextMesh easyFontTextMesh; 
    public FontSelector fontSelector;

    public tk2dButton button;

    protected string callBackFunctionName;
    protected GameObject objIcon;

    /// <summary>
    /// OnClicked and OnReleased are empty hooks for subclasses.
    /// </summary>
    protected virtual void OnClicked(TouchInfo touchInfo)
    {

    }

    protected virtual void OnReleased()
    {

    }

    void Awake()
    {
        button = GetComponent<tk2dButton>();
        // A missing tk2dButton only logs a warning here; AddEventListener then logs again and
        // registers nothing.
        if (button == null)
        {
            Debug.LogWarning("TK2DButton component must be added");
        }
        fontSelector = GetComponent<FontSelector>();

        button = GetComponent<tk2dButton>();
    }

    void Start()
    {
            
    }

    public void AddEventListener(GameObject obj, string callBackFunction)
    {
        if(button)
        {
            button.targetObject = obj;
            button.messageName = callBackFunction;
        }
        else
        {
            Debug.LogWarning("TK2DButton component must be added");
        }
    }
}
