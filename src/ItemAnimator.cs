/*
 * Shows and hides a UI element with LeanTween by moving its anchored position, scaling it, fading
 * it, or scaling and fading together, as chosen by animationType. Show tweens go toward the end
 * values and hide tweens back to the start values. Movement and fades begin from the current
 * position or curAlpha, so an interrupted tween carries on from where it stopped. Each show or
 * hide cancels the object's running tweens first, so the new one replaces any in progress. The
 * instant variants jump straight to the target values.
 */
using UnityEngine;
using System.Collections;

public class ItemAnimator : MonoBehaviour
{

    public UI_AnimationType animationType;
    public bool         bUseAnchoredPosition = true;
    public RectTransform    rectTransform;
    public CanvasGroup  canvasGroup;
    public UnityEngine.UI.Image         image;
    /// <summary>
    /// A zero start scale means the hidden state is fully collapsed.
    /// </summary>
    public Vector3      startScale = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3      endScale = new Vector3(1.0f, 1.0f, 1.0f);
    public Vector3      startPos;
    public Vector3      endPos;
    public float        startAlpha;
    public float        endAlpha = 1.0f;
    public float        showTime = 0.5f;
    public float        hideTime = 0.3f;
    public float        startDelay = 0;
    public float        endDelay = 0;

	public LeanTweenType     showTweenType = LeanTweenType.easeSpring;
	public LeanTweenType     hideTweenType = LeanTweenType.easeInQuart;
	
	public bool			bPlayOnStart = false;

	public bool			animationStatus = false;

	/// <summary>
	/// Saved in Start so that fades change only alpha and keep the image's RGB.
	/// </summary>
	Color				origColor;

	/// <summary>
	/// Starts at 0 whatever the real alpha is, so the first fade-in runs from fully transparent.
	/// </summary>
	float				curAlpha;

    void Start()
	{
		if (rectTransform == null)
			rectTransform = GetComponent<RectTransform>();
		
		if (canvasGroup == null)
			canvasGroup = GetComponent<CanvasGroup>();
		
		if (image == null)
			image = GetComponent<UnityEngine.UI.Image>();
		if (image != null)
			origColor = image.color;

		curAlpha = 0;
		
		if (bPlayOnStart)
			ShowAnimations();
    }

	public void ShowAnimations()
    {
    	// Does nothing on an inactive object, so callers must activate it before showing.
    	if (!gameObject.activeSelf)
    		return;
        
        LeanTween.cancel(gameObject);

		// True from the start of a show until a hide actually begins after its delay.
		animationStatus = true;
        switch (animationType)
        {
            case UI_AnimationType.Movement:
				// Goes from the current anchoredPosition3D, not from startPos, to endPos.
				LeanTween.value(gameObject, OnCanvasPosUpdate, rectTransform.anchoredPosition3D, endPos, showTime).setEase(showTweenType).setDelay(startDelay).setUseEstimatedTime(false);
                break;

            case UI_AnimationType.Scale:
                LeanTween.scale(gameObject, endScale, showTime).setEase(showTweenType).setDelay(startDelay).setUseEstimatedTime(false);        
                break;

            case UI_AnimationType.Alpha:
				if (canvasGroup)
				{
					// Input is re-enabled before the fade-in. Hiding disables it at the start of
					// the fade-out, so a fading element takes no clicks.
					canvasGroup.interactable = true;
					canvasGroup.blocksRaycasts = true;
				}
				// Starting from curAlpha: if a hide was interrupted at 0.4, this fades from 0.4 to
				// endAlpha over the full showTime.
				LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, endAlpha, showTime).setEase(showTweenType).setDelay(startDelay).setUseEstimatedTime(false);
                break;

            case UI_AnimationType.ScaleAndFade:
                LeanTween.scale(gameObject, endScale, showTime).setEase(showTweenType).setDelay(startDelay).setUseEstimatedTime(false);
                LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, endAlpha, showTime).setEase(showTweenType).setDelay(startDelay).setUseEstimatedTime(false);
                break;
        }
    }

	public void ShowAnimationsInstant()
    {
    	if (!gameObject.activeSelf)
    		return;

        LeanTween.cancel(gameObject);

        switch (animationType)
        {
            case UI_AnimationType.Movement:
            	if (rectTransform)
				{
                	OnCanvasPosUpdate(endPos);
				}
                break;

            case UI_AnimationType.Scale:
                gameObject.transform.localScale = endScale;
                break;

            case UI_AnimationType.Alpha:
                OnCanvasAlphaUpdate(endAlpha);
                break;

            case UI_AnimationType.ScaleAndFade:
                gameObject.transform.localScale = endScale;
                OnCanvasAlphaUpdate(endAlpha);
                break;
        }
    }

	public void HideAnimations( float delay = 0 )
    {
    	if (!gameObject.activeSelf)
    		return;

    	// A hide starts only when the object, each direct child and its parent are active. One
    	// inactive child blocks it, and animationStatus then stays true.
    	if (gameObject.activeSelf)
		{
			bool bActivated = true;
			foreach(Transform tf in this.transform)
			{
				if (!tf.gameObject.activeSelf)
					bActivated = false;
			}
			if (gameObject.transform.parent != null && !gameObject.transform.parent.gameObject.activeSelf)
				bActivated = false;

			if (bActivated)
			{
				try {
					StartCoroutine(HideAnimWithDelay(delay));
				}
				catch (System.Exception) {
					
				}
			}
		}
    }

	IEnumerator HideAnimWithDelay(float delay)
	{
		// Even a zero delay waits at least until a later frame.
		yield return new WaitForSeconds(delay);

        // Cancelling after the wait means a show started during the delay is stopped by this hide.
        LeanTween.cancel(gameObject);

        animationStatus = false;
        switch (animationType)
        {
            case UI_AnimationType.Movement:
            	if (rectTransform)
					LeanTween.value(gameObject, OnCanvasPosUpdate, rectTransform.anchoredPosition3D, startPos, hideTime).setEase(hideTweenType).setDelay(endDelay).setUseEstimatedTime(false);
                break;

            case UI_AnimationType.Scale:
                LeanTween.scale(gameObject, startScale, hideTime).setEase(hideTweenType).setDelay(endDelay).setUseEstimatedTime(false);
                break;

            case UI_AnimationType.Alpha:
				if (canvasGroup)
				{
					canvasGroup.interactable = false;
					canvasGroup.blocksRaycasts = false;
				}
                LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, startAlpha, hideTime).setEase(hideTweenType).setDelay(endDelay).setUseEstimatedTime(false);
                break;

            case UI_AnimationType.ScaleAndFade:
                LeanTween.scale(gameObject, startScale, hideTime).setEase(hideTweenType).setDelay(endDelay).setUseEstimatedTime(false);
                LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, startAlpha, hideTime).setEase(hideTweenType).setDelay(endDelay).setUseEstimatedTime(false);
                break;
        }
    }

    public void HideAnimationsIntant()
    {
        // Snaps to the start values without cancelling tweens or changing animationStatus.
        // ScaleAndFade has no case here and is left as it is.
        switch (animationType)
        {
            case UI_AnimationType.Movement:
            	if (rectTransform)
				{
                	OnCanvasPosUpdate(startPos);
				}
                break;

            case UI_AnimationType.Scale:
                gameObject.transform.localScale = startScale;
                break;

            case UI_AnimationType.Alpha:
                OnCanvasAlphaUpdate(startAlpha);
                break;
        }
    }

    /// <summary>
    /// Stores curAlpha on every step so the next show or hide resumes from the last applied alpha.
    /// It writes to both canvasGroup and image when they are present.
    /// </summary>
    private void OnCanvasAlphaUpdate(float val)
    {
		curAlpha = val;
        if (canvasGroup != null)
            canvasGroup.alpha = val;

        if (image != null)
        {
            Color clr = origColor;
            clr.a = val;
            image.color = clr;
        }
    }

    private void OnCanvasPosUpdate(Vector3 val)
    {
        if (rectTransform != null)
            rectTransform.anchoredPosition3D = val;
    }
}
