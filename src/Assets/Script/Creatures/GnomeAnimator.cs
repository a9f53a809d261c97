/*
 * Plays the gnome's clips on both models of the DoubleModelController, issuing every cross-fade on
 * the left and right model together so either facing shows the same motion. Walking, running and
 * the nest sprint all reuse the "walk" clip and differ only in playback speed, which
 * GnomeLevelScript sets per tier.
 */
using UnityEngine;

[RequireComponent(typeof(DoubleModelController))]
public class GnomeAnimator : MonoBehaviour
{
	private readonly string ANIM_WORK = "work";
	private readonly string ANIM_WALK = "walk";
	private readonly string ANIM_IDLE = "idle";

	private readonly string ANIM_FALL_ASLEEP = "fallAsleep";
	private readonly string ANIM_SLEEPING = "sleeping";

	private readonly string ANIM_WAKE_UP = "wakeUp";

	private DoubleModelController modelController;
	private Animation leftAnimation;
	private Animation rightAnimation;

	private float walkAnimSpeed = 0.7f;
	private float runAnimSpeed = 1.5f;
	public float superRunAnimSpeed = 4f;

	void Start()
	{
		modelController = gameObject.GetComponent<DoubleModelController>();

		leftAnimation = modelController.leftModel.animation;
		rightAnimation = modelController.rightModel.animation;

		// Playing once lets the sleeping loop queued in AnimSleep follow it; the sleeping loop
		// runs at half speed and is the starting pose.
		leftAnimation[ANIM_FALL_ASLEEP].wrapMode = WrapMode.Once;
		rightAnimation[ANIM_FALL_ASLEEP].wrapMode = WrapMode.Once;

		leftAnimation[ANIM_SLEEPING].speed = 0.5f;
		rightAnimation[ANIM_SLEEPING].speed = 0.5f;

		leftAnimation.CrossFade(ANIM_SLEEPING);
		rightAnimation.CrossFade(ANIM_SLEEPING);
	}

	public float WalkAnimSpeed
	{
		get { return walkAnimSpeed; }
		set { walkAnimSpeed = value; }
	}
	
	public float RunAnimSpeed
	{
		get { return runAnimSpeed; }
		set { runAnimSpeed = value; }
	}

	public void AnimWalk()
	{
		AnimWalk(walkAnimSpeed);
	}

	public void AnimRun()
	{
		AnimWalk(runAnimSpeed);
	}

	public void AnimSuperRun()
	{
		AnimWalk(superRunAnimSpeed);
	}

	private void AnimWalk(float speed)
	{
		leftAnimation.CrossFade(ANIM_WALK);
		rightAnimation.CrossFade(ANIM_WALK);

		// The speed stays on the clip state until the next AnimWalk call sets it again.
		leftAnimation[ANIM_WALK].speed = speed;
		rightAnimation[ANIM_WALK].speed = speed;
	}

	public void AnimIdle()
	{
		leftAnimation.CrossFade(ANIM_IDLE);
		rightAnimation.CrossFade(ANIM_IDLE);
	}

 	public void AnimWork() {
		leftAnimation.CrossFade(ANIM_WORK);
		rightAnimation.CrossFade(ANIM_WORK);
	}

	public void AnimSleep()
	{
		leftAnimation.CrossFade(ANIM_FALL_ASLEEP);
		rightAnimation.CrossFade(ANIM_FALL_ASLEEP);

		leftAnimation.CrossFadeQueued(ANIM_SLEEPING);
		rightAnimation.CrossFadeQueued(ANIM_SLEEPING);
	}

	public void AnimWakeUp()
	{
		leftAnimation.CrossFade(ANIM_WAKE_UP);
		rightAnimation.CrossFade(ANIM_WAKE_UP);
	}

	public float GetLengthOfWakingUpAnim()
	{
		// Reads the left model only, so both models need wake-up clips of equal length;
		// CreatureSleepingScript waits this long before WokenUpMessage.
		return leftAnimation[ANIM_WAKE_UP].length;
	}
}
