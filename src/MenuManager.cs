/*
 * Base for managers that keep one active Menu at a time. CreateBox and CreateMenu store the
 * requested type and call ActivateBox. ActivateBox gets the Menu from the overridable
 * GetActiveObject, destroys the previous menu and sets up the new one. The base GetActiveObject
 * overloads return null, so without an override no menu is ever shown. Start calls Initialise and
 * then Started.
 */
using UnityEngine;
using System.Collections;
using AldaRex;

public class MenuManager : MonoBehaviour {
	
	public MenuType curMenuType;
	public IngameMenuType curIngameMenuType;
	
	public UnityEngine.UI.Image QuadTopLayer;
	
	public virtual void CreateBusyIndicatorBox () {}
	
	protected float transitionTime = 0.5f;
	
	public Vector2 referenceResolution;
	public LeanTweenType openingTweenType;
	public LeanTweenType closingTweenType;
	
	protected RectTransform curRectTransform;
	protected RectTransform nextRectTransform;
	protected Vector2 curStartPos;
	protected Vector2 curEndPos;
	protected Vector2 nextStartPos;
	protected Vector2 nextEndPos;
	
	public Menu activeObject;
	public Menu pendingObject;
	
	protected virtual Menu GetActiveObject(MenuType type) {
		return null;
	}
	
	protected virtual Menu GetActiveObject(IngameMenuType type) {
		return null;
	}
	
	void Awake () {
		
	}
	
	protected virtual void Started() {}
	
	void Start () {
		Initialise();
		Started ();
	}
	
	public virtual void Initialise () {}
	
	protected virtual void OnScriptEnable() {}
	
	void OnEnable () {
		OnScriptEnable();
	}
	
	protected virtual void onScriptDisable() {}
	
	void OnDisable () {
		onScriptDisable();
	}
	
	/// <summary>
	/// Coroutine that disables this manager's GameObject after the given delay in seconds.
	/// </summary>
	protected virtual IEnumerator Destroy (float delay) {
		yield return new WaitForSeconds (delay);
		gameObject.SetActive (false);
	}
	
	
	protected virtual void DeactivateBoxes() {}
	
	/// <summary>
	/// The lookup here uses curMenuType, not curIngameMenuType.
	/// </summary>
	protected virtual void ActivateBox() {
		pendingObject = GetActiveObject (curMenuType);
		
		// Comparing a Unity object with false goes through its bool conversion, so a null or
		// destroyed menu stops here. The message is logged only in non-release builds.
		if (pendingObject == false) {
			if(!PR_Config.bReleaseVersion) Debug.Log (curMenuType + " menu type doesn't exist");
			return;
		}
		
		// The new menu's children are switched on before the old menu is destroyed, then SetupMenu
		// fades the new menu in and activeObject is replaced.
		pendingObject.ActivateMenu();
		
		if(activeObject != null) activeObject.DestroyMenu();
		
		pendingObject.SetupMenu();
		
		activeObject = pendingObject;
	}
	
	 public virtual void DestroyBox () {
		if(!activeObject) { return; }
		
		activeObject.GetComponent<Menu> ().DestroyMenu();
		activeObject = null;
    }
	
	public virtual Menu CreateBox (MenuType type) {
        // A repeat request for the current type is ignored, except for MainMenu. For example, with
        // curMenuType Settings, CreateBox(Settings) returns null and changes nothing, while
        // CreateBox(MainMenu) rebuilds the main menu.
        if (curMenuType == type && curMenuType != MenuType.MainMenu) {
            return null;
        }



        curMenuType = type;
		
        ActivateBox();
        return activeObject;
    }

    public virtual Menu CreateMenu(MenuType type)
    {
        // Unlike CreateBox, this ignores a repeat of any type, MainMenu included.
        if (curMenuType == type ) {
            return null;
        }



        curMenuType = type;

        ActivateBox();
        return activeObject;
    }

    /// <summary>
    /// The in-game overloads have no repeat check, so the same type is rebuilt on every call.
    /// </summary>
    public virtual Menu CreateBox (IngameMenuType type) {
		curIngameMenuType = type;
		ActivateBox();
        return activeObject;
    }

    public virtual Menu CreateMenu(IngameMenuType type)
    {
        curIngameMenuType = type;
        ActivateBox();
        return activeObject;
    }

    protected virtual void    OnParentalControlMessage( bool val )
    {
    }
}
