/*
 * Plays the gremlin's clips on both models of the DoubleModelController, issuing every cross-fade
 * on the left and right model together so either facing shows the same motion. Besides sleep, wake
 * and idle it has pick-up, gem-carrying run and drop clips. Walking, running and the nest sprint
 * share the "running" clip at different speeds, and the length getters give GremlinCoordinator the
 * waits it passes to the gem gatherer for picking up, dropping and waking.
 */
using UnityEngine;

[RequireComponent(typeof(DoubleModelController))]
public class GremlinAnimator : MonoBehaviour
{

	private readonly string ANIM_PICK_UP = "pickUp";
	private readonly string ANIM_RUNNING_GEM = "runningGem";
	private readonly string ANIM_DROP_GEM = "dropGem";
	private readonly string ANIM_RUNNING = "running";
	private readonly string ANIM_FALL_ASLEEP = "fallAsleep";
	private readonly string ANIM_SLEEPING = "sleeping";

	private readonly string ANIM_WAKE_UP = "wakeUp";

	private readonly string ANIM_IDLE = "idle";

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

		// The drop clip plays twice as fast, which GetLengthOfDropGemAnim accounts for.
		leftAnimation[ANIM_DROP_GEM].speed = 2f;
		rightAnimation[ANIM_DROP_GEM].speed = 2f;

		leftAnimation.CrossFade(ANIM_SLEEPING);
		rightAnimation.CrossFade(ANIM_SLEEPING);
	}

	public void AnimIdle()
	{
		leftAnimation.CrossFade(ANIM_IDLE);
		rightAnimation.CrossFade(ANIM_IDLE);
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
		leftAnimation.CrossFade(ANIM_RUNNING);
		rightAnimation.CrossFade(ANIM_RUNNING);
		
		// The speed stays on the clip state until the next AnimWalk call sets it again.
		leftAnimation[ANIM_RUNNING].speed = speed;
		rightAnimation[ANIM_RUNNING].speed = speed;
	}

	public void AnimRunWithGem()
	{
		leftAnimation.CrossFade(ANIM_RUNNING_GEM);
		rightAnimation.CrossFade(ANIM_RUNNING_GEM);
		
		// Uses runAnimSpeed as it is now; a later change applies on the next call.
		leftAnimation[ANIM_RUNNING_GEM].speed = runAnimSpeed;
		rightAnimation[ANIM_RUNNING_GEM].speed = runAnimSpeed;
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
	
	public void AnimPickUp()
	{
		leftAnimation.CrossFade(ANIM_PICK_UP);
		rightAnimation.CrossFade(ANIM_PICK_UP);
	}

	public void AnimDropGem()
	{
		leftAnimation.CrossFade(ANIM_DROP_GEM);
		rightAnimation.CrossFade(ANIM_DROP_GEM);
	}
		
	public float GetLengthOfWakingUpAnim()
	{
		// Reads the left model only, so both models need clips of equal length; the same holds for
		// the other length getters.
		return leftAnimation[ANIM_WAKE_UP].length;
	}

	public float GetLengthOfPickUpAnim()
	{
		// Raw clip length, correct because the pick-up clip keeps its default speed.
		return leftAnimation[ANIM_PICK_UP].length;
	}

	public float GetLengthOfDropGemAnim()
	{
		// Halved because Start plays the drop clip at speed 2: a 1.2 s clip finishes in 0.6 s.
		return leftAnimation[ANIM_DROP_GEM].length / 2;
	}
}
