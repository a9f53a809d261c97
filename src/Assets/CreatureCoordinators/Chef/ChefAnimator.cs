/*
 * Wraps the chef's child Animation component: Start tunes clip speeds and the finish clip's wrap
 * mode, and the public methods crossfade between the cooking, finishing and sleeping clips.
 * ChefScript calls these methods. Start must run first, because anim is assigned there.
 */
using UnityEngine;

public class ChefAnimator : MonoBehaviour {

	private Animation anim;
	
	private readonly string ANIM_COOKING = "cooking";
	private readonly string ANIM_FINISHED_COOKING = "finishedCooking";
	private readonly string ANIM_SLEEPING = "sleeping";
	private readonly string ANIM_WAKE_UP = "wakeUp";
	
	void Start () {
		anim = GetComponentInChildren<Animation>();
		anim[ANIM_SLEEPING].speed = 0.5f;
		anim[ANIM_COOKING].speed = 3.0f;
		anim[ANIM_FINISHED_COOKING].wrapMode = WrapMode.Once;
		anim[ANIM_FINISHED_COOKING].speed = 1.2f;
	}
	
	public void AnimWakeUpAndCooking () {
		anim.CrossFade(ANIM_WAKE_UP);
		anim.CrossFade(ANIM_COOKING);
	}
	
	public void AnimFinishCooking () {
		anim.CrossFade(ANIM_FINISHED_COOKING);
		// CrossFadeQueued waits until the once-played finish clip ends, then fades into sleeping.
		anim.CrossFadeQueued(ANIM_SLEEPING);
	}
	
	public void AnimSleeping () {
		anim.CrossFade(ANIM_FINISHED_COOKING);
		anim.CrossFadeQueued(ANIM_SLEEPING);
	}
	
	public void AnimCooking () {
		anim.CrossFade(ANIM_WAKE_UP);
		anim.CrossFade(ANIM_COOKING);
	}
}
