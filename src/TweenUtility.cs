/*
 * Extension and static helpers that wrap LeanTween to move, scale, fade or value-tween objects,
 * each applying the given duration, delay and ease type.
 */
using System;
using UnityEngine;
using AldaRex;

public static class TweenUtility
{
  private static GameObject objTarget;
	public static void MoveObjectTo(this GameObject obj, Vector3 newPos, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0f, bool bUseScreenPos = true)
	{
    LeanTween.move(obj, newPos, transitionTime).setDelay(delay).setEase(easeType);
	}

  public static void ScaleObjectTo(this GameObject obj, Vector3 newScale, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0f)
	{
    LeanTween.scale(obj, newScale, transitionTime).setDelay(delay).setEase(easeType);
	}

  public static void FadeObjectTo(GameObject obj, float alpha, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0.0f)
  {
    // The GameObject and RectTransform overloads make the same call and differ only in target
    // type.
    LeanTween.alpha(obj, alpha, transitionTime).setEase(easeType).setDelay(delay);
  }

  public static void FadeObjectTo(RectTransform obj, float alpha, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0.0f)
  {
    LeanTween.alpha(obj, alpha, transitionTime).setEase(easeType).setDelay(delay);
  }

  public static void FadeSpriteTo(GameObject obj, float alpha, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0f)
  {
  }

  public static void ValueTo(this GameObject obj, float curVal, float toVal, LeanTweenType easeType, Action<float> callOnUpdate, float transitionTime = 1.0f, float delay = 0f)
  {
    // The static field holds only the most recent target, and each call overwrites it.
    objTarget = obj;
    // callOnUpdate receives each interpolated value between curVal and toVal.
    LeanTween.value(obj, callOnUpdate, curVal, toVal, transitionTime).setDelay(delay).setEase(easeType);
  }
}
