/*
 * Base for UI menu panels: it fades a CanvasGroup in and out, switches child objects on and off,
 * and handles Escape as back navigation. Unity's Awake, Start, OnEnable and OnDisable call
 * protected virtual hooks, so subclasses override those instead. SetupMenu shows the panel, runs
 * the item animators and enables input. DestroyMenu clears the current menu type on whichever menu
 * manager exists, fades out, and deactivates the children half a second later. The navigation
 * helpers swap panels through the DestroyBox and CreateBox methods of MainMenuManager or
 * IngameMenuManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AldaRex;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
	
	public UI_Button btnBack;
	public bool bDisableBackButton;
	public bool bHideAtStart = true;
	public Transform mainTransform { get; set; }
	public ItemAnimator[] itemAnimators;
	protected Transform originalParent;
	protected RectTransform rectTransform;
	protected CanvasGroup panel;
	protected bool bDataLoaded = false;
	public bool bActive = false;
	
	protected virtual void Awaked () {}
	
	public virtual void Activate () {}
	
	public virtual void Deactivate () {
		bActive = false;
	}
	
	
	public virtual void ActivateMenu () {
		foreach(Transform child in transform) {
			child.gameObject.SetActive(true);
		}
	}
	
	public virtual void SetupMenu () {
		// Cancels a SetUnActive still pending from Started or an earlier DestroyMenu, which would
		// otherwise switch off the children of the menu being reopened.
		CancelInvoke("SetUnActive");
		bActive = true;
		
		Show();
		
		ActivateMenu();
		
		foreach(ItemAnimator animator in itemAnimators) {
			animator.ShowAnimations();
		}
		
		if(panel != null) {
			panel.interactable = true;
			panel.blocksRaycasts = true;
		}
	}
	
	
	public virtual void DestroyMenu () {
		
		// Returns early when the menu is not active, so a second call does not reset the manager's
		// menu type or start another fade.
		if(bActive == false) { return; }
		
		// When MainMenuManager.instance is null, this assumes IngameMenuManager.instance exists.
		if(MainMenuManager.instance != null) MainMenuManager.instance.curMenuType = MenuType.None; 
		else IngameMenuManager.instance.curIngameMenuType = IngameMenuType.None; 
		
		bActive = false;
		
		Hide();
		
		foreach(ItemAnimator animator in itemAnimators) {
			animator.HideAnimations();
		}
		// The 0.5 second delay outlasts the 0.25 second fade started by Hide, so the children stay
		// visible until the fade ends.
		Invoke("SetUnActive", 0.5f);	
	}
	
	
	protected virtual void Started () {
		rectTransform = GetComponent<RectTransform>();
		
		if (bHideAtStart) {
			Invoke("SetUnActive", 0.2f);
		}
	}
	
	protected virtual void OnScriptEnable () {}
	protected virtual void OnScriptDisable () {}
	
	void OnEnable ()
	{
		OnScriptEnable();
	}
	
	void OnDisable ()
	{
		OnScriptDisable();
	}
		
	void Start () {
		// Routes the back button's event to onBack, the same path the Escape key takes.
		if(btnBack) { btnBack.AddEventListener( gameObject, "onBack", "onSelectionChanged" ); }
		
		panel = GetComponent<CanvasGroup>();
		
		Started ();
	}
	
	/// <summary>
	/// Awaked runs before the component fields are read. When the inspector array of item animators
	/// is empty, it is filled from the children.
	/// </summary>
	void Awake () {
		
		Awaked ();
		mainTransform = GetComponent<Transform>();
		panel = GetComponent<CanvasGroup>();
		rectTransform = GetComponent<RectTransform>();
		if (itemAnimators.Length == 0) {
			itemAnimators = GetComponentsInChildren<ItemAnimator>();
		}
	}
	
	/// <summary>
	/// Fades alpha from 0 to 1 over 0.25 seconds and sets bActive again after 0.5 seconds through
	/// SetActive.
	/// </summary>
	public virtual void Show () {
		LeanTween.value(gameObject, 0, 1, 0.25f).setEase(LeanTweenType.linear).setOnUpdate(onAlphaUpdate);		
		
		if(panel != null ) {
			panel.interactable = true;
			panel.blocksRaycasts = true;
		}
		
		Invoke("SetActive", 0.5f);
		
		LeanTween.value(gameObject, 0, 1, 0.25f).setEase(LeanTweenType.linear).setOnUpdate(onAlphaUpdate);
	}
	
	private void SetActive() {
		bActive = true;
	}
	
	/// <summary>
	/// Fetches the CanvasGroup if it is missing, because Hide can be called before Start has
	/// assigned it. Input is cut before the fade-out begins.
	/// </summary>
	public virtual void Hide () {
		if(panel == null) {
			panel = GetComponent<CanvasGroup>();
		}
		
		panel.interactable = false;
		panel.blocksRaycasts = false;
		
		bActive = false;
		
		LeanTween.value(gameObject, 1, 0, 0.25f).setEase(LeanTweenType.linear).setOnUpdate(onAlphaUpdate);
	}
	
	void onAlphaUpdate(float val) {
		panel.alpha = val;
	}
	
	/// <summary>
	/// This method is public and named as a string in Invoke, so renaming it breaks the delayed
	/// calls.
	/// </summary>
	public void SetUnActive() {
		
		foreach(Transform child in transform) {
			child.gameObject.SetActive(false);
		}
		
		panel.alpha = 0;
		
	}
	
	protected void ShowPopupBox() {
		GlobalVariables.bShowingPopupBox = true;
	}
	
	protected void HidePopupBox() {
		GlobalVariables.bShowingPopupBox = false;
	}
	
	/// <summary>
	/// Yields one frame at a time until other code sets bDataLoaded to true.
	/// </summary>
	protected virtual IEnumerator CheckForDataLoaded() {
		while(bDataLoaded == false) {
			yield return null;
		}
		
		bDataLoaded = true;
	}	
	
	/// <summary>
	/// Escape is ignored while the menu is inactive or when bDisableBackButton is set.
	/// </summary>
	void Update () {
		if(!bActive) return;
		
		if(Input.GetKeyDown (KeyCode.Escape)) {
			if(bDisableBackButton) {
				return;
			}
			onBack();
		}
	}
	
	/// <summary>
	/// Rebuilds the menu stored in GlobalVariables.lastMenu and then runs Deactivate.
	/// </summary>
	protected virtual void onBack() {
		CreateLastMenu();
		Deactivate ();
	}
	
	private void onUIValueUpdate(Vector2 val) {
		rectTransform.anchoredPosition = val;
	}
	
	protected virtual void CreateNextMenu(MenuType type) {
		MainMenuManager.instance.DestroyBox();
		MainMenuManager.instance.CreateBox(type);
	}
	
	protected virtual void CreatePreviousMenu(IngameMenuType type) {
		IngameMenuManager.instance.DestroyBox();
		IngameMenuManager.instance.CreateBox(type);
	}
	
	protected virtual void CreatePreviousMenu(MenuType type) {
		MainMenuManager.instance.DestroyBox();
		MainMenuManager.instance.CreateBox(type);
	}
	
	/// <summary>
	/// Unlike the other helpers, this does not call DestroyBox first.
	/// </summary>
	protected virtual void CreateNextMenu(IngameMenuType type) {
		IngameMenuManager.instance.CreateBox(type);
	}
	
	protected virtual void CreateMainMenu() {
		MainMenuManager.instance.DestroyBox();
		MainMenuManager.instance.CreateBox(MenuType.MainMenu);
		Deactivate ();
	}
	
	protected virtual void CreateLastMenu() {
		MainMenuManager.instance.DestroyBox();
		MainMenuManager.instance.CreateBox(GlobalVariables.lastMenu);
		Deactivate ();
	}
	
	/// <summary>
	/// Starts a fade, waits one second, then loads the "Menu" scene asynchronously.
	/// </summary>
	protected virtual IEnumerator LoadMenu () {
		FadeManager.instance.FadeIn();
		yield return new WaitForSeconds(1.0f);
		SceneManager.LoadSceneAsync("Menu");
	}
	
	protected virtual void LoadGame (string levelName = "Game")
	{
		SceneManager.LoadSceneAsync(levelName);
	}

	protected IEnumerator RestartLevel () {
		FadeManager.instance.FadeIn();
		yield return new WaitForSeconds(1.0f);
		// Application.loadedLevel is the index of the current scene, so this reloads the scene
		// that is already open.
		SceneManager.LoadSceneAsync(Application.loadedLevel);
	}
	
}
