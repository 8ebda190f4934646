/*
 * Base for popup panels. Awake caches components, optionally re-parents and stretches the box into
 * mainParent, collects ItemAnimators, runs the Awaked hook and hides the box when bHideOnStart is
 * set. Start wires the back and enter buttons to onBack and onEnter, then calls Started. Show
 * activates children and tweens alpha up to 1. Hide tweens it down to 0, and onHided schedules
 * DeactivatePopupBox, which clears the shared bShowingPopupBox flag and turns the children off.
 */
using UnityEngine;
using System;
using DG.Tweening;

/*! @class HUDBox.
    This class is a base class (not to be confused with base.class) for all general box types.
    It contains a common transition FadeIn and FadeOut that gets called or will get called by all HUDBox
 */
public class HUDBox : MonoBehaviour {

    #region Variables
	/// <summary>
	/// Raised by onEnter; a subclass that overrides onEnter without calling base skips it.
	/// </summary>
	public delegate void actionHUDClicked();
	public event actionHUDClicked onHUDClicked;
	public UI_Button btnBack = null;
	public UI_Button btnEnter = null;
    public bool bDisableBackButton = false;
    /// <summary>
    /// When false, Awake replaces itemAnimators with the ItemAnimators in active children. When
    /// true the assigned array is kept, and it must not be null because Show and Hide iterate it.
    /// </summary>
    public bool bManualAssignAnimator = false;
    
    public RectTransform mainParent = null;
    public ItemAnimator[] itemAnimators = null;
    /// <summary>
    /// Show skips this child, but Hide(true) and DeactivatePopupBox turn it off like the rest, so
    /// once hidden it stays inactive.
    /// </summary>
    public Transform ignoredObject = null;
    public AudioClip audioOpened = null;
    public AudioClip audioClosed = null;

    protected CanvasGroup canvasGroup;
	protected Transform originalParent;
	protected RectTransform rectTransform;
	protected Vector3 origPosition;

	public bool bActive = false;
	public bool bHideOnStart = true;
    protected float transitionTime = 0.5f;
    /// <summary>
    /// Holds the last alpha written by a fade, so the next fade starts where the previous one
    /// stopped.
    /// </summary>
    protected float curAlpha = 0;
    #endregion

    #region Default Functions
	protected virtual void Started(){
	}
   
    protected virtual void Awaked()
    {

    }
   
    protected virtual void OnScriptEnable()
    {
        Messenger<TouchInfo3D>.AddListener("CancelledOnScreen3D", OnCancelledOnScreen3D);
    }

    protected virtual void OnScriptDisable()
    {
        Messenger<TouchInfo3D>.RemoveListener("CancelledOnScreen3D", OnCancelledOnScreen3D);
    }

    protected virtual void OnCancelledOnScreen3D(TouchInfo3D touchInfo) {

    }
    // Use this for initialization
    void Awake() {
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();

        if (mainParent != null)
        {
            transform.SetParent(mainParent);
            rectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
            rectTransform.sizeDelta = new Vector2(0,0);
            transform.localScale = new Vector3(1, 1, 1);
        }

        if (!bManualAssignAnimator) {
            itemAnimators = GetComponentsInChildren<ItemAnimator>();
        }    

        Awaked();

        origPosition = rectTransform.anchoredPosition3D;

        if (bHideOnStart) {
            Hide();
        }
    }

    void Start() {
        if (btnBack != null) {
            btnBack.AddEventListener(gameObject, "onBack", "onSelectionChanged");
        }

		if(btnEnter != null){
			btnEnter.AddEventListener (gameObject, "onEnter", "onSelectionChanged");
		}

        Started();
    }

    void OnEnable() {
        OnScriptEnable();
    }

    void OnDisable() {
        OnScriptDisable();
    }

	#endregion

    void Update() {
        if (!bDisableBackButton) {
           
            // bShowingPopupBox is one shared flag, so every active box whose back button is
            // enabled answers Escape, not only the top one.
            if (bActive && Input.GetKeyDown(KeyCode.Escape) && GlobalVariables.bShowingPopupBox) {
                Debug.Log("Pressed Back Button from : " + gameObject.name);
                onBack();
            }
        }
    }

	protected virtual void onBack(){
        Hide();

    }

    #region Show/Hide Functions
    public virtual void Show(bool bInstant) {
        // Cancels a deactivation left pending by a recent Hide, which would otherwise switch the
        // children off after this reopening.
        CancelInvoke("DeactivatePopupBox");
        if (audioOpened != null)
        {
            SoundManager.instance.PlayAudioClip(audioOpened, Vector3.zero, 1f, 1f);

        }
        foreach (Transform trans in transform) {
            // Check to see whether this child object isn't on the ignored list.
            if (trans != ignoredObject) {
                trans.gameObject.SetActive(true);
            }
        }

        GlobalVariables.bShowingPopupBox = true;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
        bActive = true;

        Invoke("MakeActive", transitionTime);

        DOTween.ClearCachedTweens();
        LeanTween.cancel(gameObject);

        canvasGroup.alpha = 1;

        foreach (ItemAnimator item in itemAnimators) {
            item.ShowAnimationsInstant();
        }
    }

    public void ShowCanvas(){
		if(canvasGroup != null){
            canvasGroup.DOFade(1, transitionTime);
		}
	}


    public virtual void Show() {
        // Returns early before Awake has run or when there is no CanvasGroup, so no sound, flag or
        // tween changes.
        if (canvasGroup == null) { return; }
        CancelInvoke("DeactivatePopupBox");
        if (audioOpened != null && SoundManager.instance != null)
        {
            SoundManager.instance.PlayAudioClip(audioOpened, Vector3.zero, 1f, 1f);

        }
        foreach (Transform trans in transform) {
            if (trans != ignoredObject) {
                trans.gameObject.SetActive(true);
            }
        }

        // bActive becomes true only after transitionTime (0.5 s), so Escape is ignored while the
        // box fades in.
        Invoke("MakeActive", transitionTime);

        GlobalVariables.bShowingPopupBox = true;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        // Cancelling this object's tweens stops a running hide, so its onHided and the
        // deactivation it schedules never run.
        LeanTween.cancel(gameObject);
        // Fades from curAlpha to 1 in 0.3 s. If a hide had reached 0.5, this goes from 0.5 to 1.
        // Unlike the hide tweens, it does not use estimated time.
        LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, 1, 0.3f).setEase(LeanTweenType.linear).setUseEstimatedTime(false).setOnComplete(onShowed);
      
        foreach (ItemAnimator item in itemAnimators) {
            item.ShowAnimations();
        }
    }

    public virtual void Hide() {
        if (canvasGroup == null) { return; }
        // A failure while playing the close sound is swallowed, so the fade and the input blocking
        // still happen.
        try {
            if (audioClosed != null && SoundManager.instance != null) {
                SoundManager.instance.PlayAudioClip(audioClosed, Vector3.zero, 1f, 1f);
            }
        }
        catch (Exception) { 
        }

        DOTween.ClearCachedTweens();
        LeanTween.cancel(gameObject);

        // Waits 0.1 s and fades over 0.4 s, then onHided waits 0.2 s more, so the children turn
        // off about 0.7 s after the call. bActive stays true until the fade ends.
        LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, 0, 0.4f).setDelay(0.1f).setEase(LeanTweenType.linear).setUseEstimatedTime(true).setOnComplete(onHided);
        

        foreach (ItemAnimator item in itemAnimators) {
            if(item.isActiveAndEnabled)
                item.HideAnimations(0);
        }


        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false; 
    }

    void MakeActive() {
        bActive = true;
    }

    /// <summary>
    /// With bInstant true the end state is applied at once, including clearing the shared flag.
    /// With false a 0.25 s fade runs and ends in onHided. Either way bActive is cleared
    /// immediately.
    /// </summary>
    public virtual void Hide(bool bInstant) {
        foreach (ItemAnimator item in itemAnimators) {
            item.HideAnimations(0);
        }

        if (audioClosed != null) {
            SoundManager.instance.PlayAudioClip(audioClosed, Vector3.zero, 1f, 1f);
        }

        DOTween.ClearCachedTweens();
        LeanTween.cancel(gameObject);

        if (bInstant) {
            GlobalVariables.bShowingPopupBox = false;
            canvasGroup.alpha = 0;
            foreach (ItemAnimator item in itemAnimators) {
                item.HideAnimationsIntant();
            }
            foreach (Transform trans in transform) {
                trans.gameObject.SetActive(false);
            }
        }
        else {

            LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, 0, 0.25f).setEase(LeanTweenType.linear).setUseEstimatedTime(true).setOnComplete(onHided);
            foreach (ItemAnimator item in itemAnimators) {
                item.HideAnimations(0);
            }
        }

        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
        bActive = false;
    }

    protected virtual void onShowed() {
    }

    protected virtual void onHided() {
        bActive = false;
        Invoke("DeactivatePopupBox", 0.2f);
    }

    protected void OnCanvasAlphaUpdate(float val) {
        curAlpha = val;
        if (canvasGroup != null) {
            canvasGroup.alpha = val;
        }
    }
    #endregion
	protected virtual void onEnter(){
        if (onHUDClicked != null)
        {
            onHUDClicked();
        }
	}

    /// <summary>
    /// Clears the shared flag even if another box is still showing, and deactivates every child,
    /// ignoredObject included.
    /// </summary>
    protected virtual void DeactivatePopupBox() {
        GlobalVariables.bShowingPopupBox = false;
        foreach (Transform trans in transform) {
            trans.gameObject.SetActive(false);
        }
    }
}
