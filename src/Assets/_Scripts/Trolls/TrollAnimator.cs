/*
 * Plays the troll's animations on the left and right models of the DoubleModelController together,
 * so every state change is sent to both. Start sets the fall-asleep clip to play once and the
 * sleeping loop to half speed, then begins in the sleeping pose; the animation fields exist only
 * after Start has run. Walking, running and super running all reuse the walk clip and differ only
 * in playback speed.
 */
using UnityEngine;

[RequireComponent(typeof(DoubleModelController))]

public class TrollAnimator : MonoBehaviour {

	private readonly string ANIM_WALK = "walk";
	private readonly string ANIM_ATTACK = "attack";
	private readonly string ANIM_IDLE = "idle";
	private readonly string ANIM_FALL_ASLEEP = "fallAsleep";
	private readonly string ANIM_SLEEPING = "sleeping";
	private readonly string ANIM_WAKE_UP = "wakeUp";

	private DoubleModelController modelController;
	private Animation leftAnimation;
	private Animation rightAnimation;

	/// <summary>
	/// Defaults, replaced through WalkAnimSpeed and RunAnimSpeed.
	/// </summary>
	private float walkAnimSpeed = 0.7f;
	private float runAnimSpeed = 1.5f;

	public float superRunAnimSpeed = 4f;

	public float WalkAnimSpeed {
		get { return walkAnimSpeed; }
		set { walkAnimSpeed = value; }
	}

	public float RunAnimSpeed {
		get { return runAnimSpeed; }
		set { runAnimSpeed = value; }
	}

	void Start() {
		modelController = gameObject.GetComponent<DoubleModelController>();

		leftAnimation = modelController.leftModel.animation;
		rightAnimation = modelController.rightModel.animation;

		// Playing fall-asleep once is what lets the sleeping clip queued in AnimSleep take over
		// when it ends.
		leftAnimation[ANIM_FALL_ASLEEP].wrapMode = WrapMode.Once;
		rightAnimation[ANIM_FALL_ASLEEP].wrapMode = WrapMode.Once;

		leftAnimation[ANIM_SLEEPING].speed = 0.5f;
		rightAnimation[ANIM_SLEEPING].speed = 0.5f;

		leftAnimation.CrossFade(ANIM_SLEEPING);
		rightAnimation.CrossFade(ANIM_SLEEPING);
	}

	public void AnimWalk() {
		AnimWalk(walkAnimSpeed);
	}

	//анимация бега
	public void AnimRun() {
		AnimWalk(runAnimSpeed);
	}

	//анимация бега
	public void AnimSuperRun() {
		AnimWalk(superRunAnimSpeed);
	}

	//анимация ходьбы с указанной скоростью 
	//(для указания скорости при беге)
	private void AnimWalk(float speed) {
		leftAnimation.CrossFade(ANIM_WALK);
		rightAnimation.CrossFade(ANIM_WALK);

		// Speed is set on the one walk clip, so the last call wins: with the defaults, AnimRun
		// after AnimWalk plays the same clip at 1.5 instead of 0.7.
		leftAnimation[ANIM_WALK].speed = speed;
		rightAnimation[ANIM_WALK].speed = speed;
	}

	//анимация покоя
	public void AnimIdle() {
		leftAnimation.CrossFade(ANIM_IDLE);
		rightAnimation.CrossFade(ANIM_IDLE);
	}

	//анимация атаки
	public void AnimAttack() {
		leftAnimation.CrossFade(ANIM_ATTACK);
		rightAnimation.CrossFade(ANIM_ATTACK);
	}

	//анимация засыпания
	public void AnimSleep() {
		leftAnimation.CrossFade(ANIM_FALL_ASLEEP);
		rightAnimation.CrossFade(ANIM_FALL_ASLEEP);

		leftAnimation.CrossFadeQueued(ANIM_SLEEPING);
		rightAnimation.CrossFadeQueued(ANIM_SLEEPING);
	}

	//анимация пробуждения
	public void AnimWakeUp() {
		leftAnimation.CrossFade(ANIM_WAKE_UP);
		rightAnimation.CrossFade(ANIM_WAKE_UP);
	}

	//получение времени воспроизведения анимации
	//для просыпания
	public float GetLengthOfWakingUpAnim() {
		// Only the left model's clip is read; WakeUp in the coordinator uses it as the wake-up
		// duration.
		return leftAnimation[ANIM_WAKE_UP].length;
	}

	//получение времени воспроизведения анимации 
	//атаки
	public float GetLengthOfAttackAnim() {
		return leftAnimation[ANIM_ATTACK].length;
	}
}
