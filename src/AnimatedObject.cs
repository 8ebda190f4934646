/*
 * Plays a one-shot tween: after DelayTime it moves, scales or fades objAnimated, which defaults to
 * this object. If DelayAnimation is set, it waits that long and then reverses moves and scales.
 * Start first puts this object in its starting state (zero scale, or a transparent or opaque
 * sprite) so the tween begins from a visible baseline. Fades drive the tk2dSprite alpha through
 * the onValueUpdate callback, which runs once per tween step.
 */
using UnityEngine;
using System.Collections;

public class AnimatedObject : MonoBehaviour {

    /// <summary>
    /// -1 skips the reverse step; any other value is the wait in seconds before reversing.
    /// </summary>
    public float DelayAnimation = -1.0f;
    public GameObject objAnimated = null;
    tk2dSprite sprite = null;
    public AnimationType type;
    public LeanTweenType tweenType;
    public float transitionTime = 0.0f;
    public float DelayTime = 0.0f;
    public Transform EndPoint = null;

    float curVal = 0;
	/// <summary>
	/// Captured from this component's transform, so Move returns here even when objAnimated is
	/// another object.
	/// </summary>
	Vector3 startPos;
    void  Start ()
	{
        if (objAnimated == null)
			objAnimated = gameObject;
		
		// Fades write to this sprite, so the fade types need a tk2dSprite on this same GameObject.
		if (sprite == null)
			sprite = GetComponent<tk2dSprite>();

        curVal = 0;

		startPos = this.transform.position;

        switch (type)
        {
            case AnimationType.Scale:
                // This zeroes this object's scale, while the later tween scales objAnimated up to
                // one.
                gameObject.transform.localScale = Vector3.zero;
                break;
            case AnimationType.FadeIn:
                sprite.color = new Color(1f, 1f, 1f, 0f);
                break;
            case AnimationType.FadeOut:
                sprite.color = new Color(1f, 1f, 1f, 1f);
                break;
        }

      
        StartCoroutine(PlayAnimation()); 
    }

    public IEnumerator PlayAnimation()
    {
        yield return new WaitForSeconds(DelayTime);
        switch (type)
        {
            case AnimationType.Move:
                if (EndPoint != null)
                    objAnimated.MoveObjectTo(EndPoint.position, tweenType, transitionTime, 0f, false);
                else
                    print("End point must be assigned for move animation type.");
                break;
            case AnimationType.Scale:
                objAnimated.ScaleObjectTo(new Vector3(1f, 1f, 1f), tweenType, transitionTime, 0f);
                break;
            case AnimationType.FadeIn:
                objAnimated.ValueTo(0f, 1f, tweenType, onValueUpdate, transitionTime, 0f);
                break;
            case AnimationType.FadeOut:
                objAnimated.ValueTo(1f, 0f, tweenType, onValueUpdate, transitionTime, 0f);
                break;
        }

        // Only Move and Scale are reversed; fades keep their final alpha. The return move always
        // uses easeInQuart rather than tweenType.
        if (DelayAnimation != -1)
        {
            yield return new WaitForSeconds(DelayAnimation);
            switch(type)
            {
                case AnimationType.FadeIn:
                    break;
                case AnimationType.FadeOut:
                    break;
                case AnimationType.Move:
                    objAnimated.MoveObjectTo(startPos, LeanTweenType.easeInQuart, transitionTime, 0f, false);
                    break;
                case AnimationType.Scale:
                    objAnimated.ScaleObjectTo(new Vector3(0f, 0f, 0f), tweenType, transitionTime, 0f);
                    break;
            }
        }
    }

    private void onColorUpdate(float color)
    {
        if (type == AnimationType.FadeIn || type == AnimationType.FadeOut)
        {
            sprite.color = new Color(1, 1, 1, color);
        }
    }

    private void onValueUpdate(float val)
    {
        if (type == AnimationType.FadeIn || type == AnimationType.FadeOut)
        {
            // Each step tints the sprite white with alpha val, e.g. 0.5 halfway through a linear
            // fade.
            sprite.color = new Color(1, 1, 1, val);
        }
    }
}
