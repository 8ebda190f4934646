/*
 * Plays a named legacy Animation clip with the given wrap mode by cross-fading to it, and also
 * raises the Animator's "bAnimate" flag for 0.2 seconds.
 */
using UnityEngine;

public class AnimationPlayer : MonoBehaviour {

	public Animator animator;

	public void PlayAnimation(string name, WrapMode wrapMode) {
		if(animator != null) {
			animator.SetBool("bAnimate", true);
			Invoke("ResetAnimateA", 0.2f);
		}

		if(GetComponent<Animation>() != null && GetComponent<Animation>()[name] != null) {
			GetComponent<Animation>()[name].wrapMode = wrapMode;
			GetComponent<Animation>().CrossFade(name);
		}
	}

	void ResetAnimateA() {
		animator.SetBool("bAnimate", false);
	}
}
