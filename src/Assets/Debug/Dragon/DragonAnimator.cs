/*
 * Drives two legacy Animation components, on the left and right models of a DoubleModelController,
 * in lockstep, and it also drives the dragon object's own Animation for the damage effect. Start
 * sets wrap modes and layers. Walk and idle clips sit on layer -1, and action clips sit on layer
 * 1. Each action call cross-fades idle first and then the action, so idle lies beneath and the
 * action plays on top. Freeze and Unfreeze zero every clip's speed and then restore it, keeping
 * the attack speed across the pause.
 */
using UnityEngine;

[RequireComponent(typeof(DoubleModelController))]
public class DragonAnimator : MonoBehaviour {
	
	private DoubleModelController modelController;
	
	private Animation leftAnimation;
	private Animation rightAnimation;
	/// <summary>
	/// Animation on this object itself, holding the "dragonDamageDeal" clip played with attacks.
	/// </summary>
	private Animation dragonAnimation;
	
	public float walkAnimSpeed = 1;
	public float runAnimSpeed = 2;
	public float superRunAnimSpeed = 4;
	
	/// <summary>
	/// Holds the damage clip's speed captured by FreezeAnimation, so UnfreezeAnimation can put the
	/// attack speed back.
	/// </summary>
	private float attackSpeedBeforeFreeze = 1;
	
	//animation clip names
	private readonly string ANIM_WALK = "walk";
	private readonly string ANIM_IDLE_2 = "idle2";
	private readonly string ANIM_EAT = "eat";
	private readonly string ANIM_FALL_ASLEEP = "fallAsleep";
	private readonly string ANIM_WAKE_UP = "wakeUp";
	private readonly string ANIM_SLEEPING = "sleeping";
	private readonly string ANIM_ATTACK = "attack";
	private readonly string ANIM_MAKE_GEM = "makeGem";
	private readonly string ANIM_DEAD = "dead";
	
	void Start() {
		modelController = gameObject.GetComponent<DoubleModelController>();
		leftAnimation = modelController.leftModel.animation;
		rightAnimation = modelController.rightModel.animation;
		dragonAnimation = animation;
		
		// Plays once and stops, so AnimSleep can queue the looping sleep clip after it.
		leftAnimation[ANIM_FALL_ASLEEP].wrapMode = WrapMode.Once;
		rightAnimation[ANIM_FALL_ASLEEP].wrapMode = WrapMode.Once;
		
		// Holds the last frame of the dead clip until another clip replaces it.
		leftAnimation[ANIM_DEAD].wrapMode = WrapMode.ClampForever;
		rightAnimation[ANIM_DEAD].wrapMode = WrapMode.ClampForever;
		
		// Base layer, so any playing layer-1 action overrides walk and idle.
		leftAnimation[ANIM_WALK].layer = -1;
		rightAnimation[ANIM_WALK].layer = -1;
		
		leftAnimation[ANIM_IDLE_2].layer = -1;
		rightAnimation[ANIM_IDLE_2].layer = -1;
		
		leftAnimation[ANIM_FALL_ASLEEP].layer = 1;
		rightAnimation[ANIM_FALL_ASLEEP].layer = 1;
		
		leftAnimation[ANIM_SLEEPING].layer = 1;
		rightAnimation[ANIM_SLEEPING].layer = 1;
		
		leftAnimation[ANIM_WAKE_UP].layer = 1;
		rightAnimation[ANIM_WAKE_UP].layer = 1;
		
		leftAnimation[ANIM_EAT].layer = 1;
		rightAnimation[ANIM_EAT].layer = 1;
		
		leftAnimation[ANIM_MAKE_GEM].layer = 1;
		rightAnimation[ANIM_MAKE_GEM].layer = 1;
		
		leftAnimation[ANIM_DEAD].layer = 1;
		rightAnimation[ANIM_DEAD].layer = 1;
	}
	
	private void PlayWalkWithSpeed(float speed) {
		// The three walk modes share one clip and differ only in playback speed.
		leftAnimation.CrossFade(ANIM_WALK);
		rightAnimation.CrossFade(ANIM_WALK);
	
		leftAnimation[ANIM_WALK].speed = speed;
		rightAnimation[ANIM_WALK].speed = speed;
	}
	
	public void AnimWakeUp() {
		//start overlapping animation idle for blending to a wake up animation
		leftAnimation.CrossFade(ANIM_IDLE_2);
		rightAnimation.CrossFade(ANIM_IDLE_2);
		
		leftAnimation.CrossFade(ANIM_WAKE_UP);
		rightAnimation.CrossFade(ANIM_WAKE_UP);
	}
	
	public void AnimSleep() {
		// Everything is stopped first, so the fall-asleep clip starts from a clean state with no
		// leftover layers.
		leftAnimation.Stop();
		rightAnimation.Stop();
		//instant fall down, and then sleep
		leftAnimation.CrossFade(ANIM_FALL_ASLEEP);
		rightAnimation.CrossFade(ANIM_FALL_ASLEEP);
		
		// Waits for fallAsleep to end, then cross-fades into sleeping.
		leftAnimation.CrossFadeQueued(ANIM_SLEEPING);
		rightAnimation.CrossFadeQueued(ANIM_SLEEPING);
	}
	
	public void AnimEat() {
		//start overlapping animation idle for blending to a eat animation
		leftAnimation.CrossFade(ANIM_IDLE_2);
		rightAnimation.CrossFade(ANIM_IDLE_2);
		
		leftAnimation.CrossFade(ANIM_EAT);
		rightAnimation.CrossFade(ANIM_EAT);
	}
	
	public void AnimIdle(float time) {
		leftAnimation.CrossFade(ANIM_IDLE_2);
		rightAnimation.CrossFade(ANIM_IDLE_2);
	}
	
	public void AnimWalk() {
		// Clears any action still running before the walk clip starts, with walkAnimSpeed 1 for
		// normal speed.
		Stop();
		PlayWalkWithSpeed(walkAnimSpeed);
	}
	
	public void AnimRun() {
		Stop();
		PlayWalkWithSpeed(runAnimSpeed);
	}
	
	public void AnimSuperRun() {
		Stop();
		PlayWalkWithSpeed(superRunAnimSpeed);
	}
	
	public void Stop() {
		leftAnimation.Stop();
		rightAnimation.Stop();
	}
	public void StopSick ()
	{

        // StopAll fades out every other clip over 0.5 seconds, including a dead clip that is held
        // forever.
        leftAnimation.CrossFade (ANIM_IDLE_2,0.5f,PlayMode.StopAll);
		rightAnimation.CrossFade (ANIM_IDLE_2,0.5f,PlayMode.StopAll);
	}
	
	public void AnimMakeGem() {
		//start overlapping animation idle for blending to a make gem animation
		leftAnimation.CrossFade(ANIM_IDLE_2);
		rightAnimation.CrossFade(ANIM_IDLE_2);
		
		leftAnimation.CrossFade(ANIM_MAKE_GEM);
		rightAnimation.CrossFade(ANIM_MAKE_GEM);
	}
	
	public void AnimDead()
	{
		//start overlapping animation idle for blending to a dead animation
		leftAnimation.CrossFade(ANIM_IDLE_2);
		rightAnimation.CrossFade(ANIM_IDLE_2);
		
		leftAnimation.CrossFade(ANIM_DEAD);
		rightAnimation.CrossFade(ANIM_DEAD);
	}
	
	public void AnimAttack(float speed) {
		//start overlapping animation idle for blending to a attack animation
		leftAnimation.CrossFade(ANIM_IDLE_2);
		rightAnimation.CrossFade(ANIM_IDLE_2);
		
		// The speed is set before cross-fading, so the first frames already play at this rate on
		// both models and the damage clip.
		leftAnimation[ANIM_ATTACK].speed = speed;
		rightAnimation[ANIM_ATTACK].speed = speed;
		dragonAnimation["dragonDamageDeal"].speed = speed;
		
		leftAnimation.CrossFade(ANIM_ATTACK);
		rightAnimation.CrossFade(ANIM_ATTACK);				
		// Starts the dragon object's default clip alongside the model attack.
		dragonAnimation.Play();
	}
	
	public void StopAttack() {
		if (dragonAnimation != null) {
			dragonAnimation.Stop();
		}	
	}
	
	public float GetLenghtOfEatAnim() {
		// Read from the left model only, on the assumption that both models share clip lengths.
		return leftAnimation[ANIM_EAT].length;
	}
	
	public float GetLenghtOfWakingUpAnim() {
		return leftAnimation[ANIM_WAKE_UP].length;
	}
	
	public float GetLenghtOfMakeGemAnim() {
		return leftAnimation[ANIM_MAKE_GEM].length;
	}
	
	public float GetLenghtOfSickAnim()
	{
		// Returns the length of the dead clip.
		return leftAnimation[ANIM_DEAD].length;
	}
	
	public void FreezeAnimation() {
		
		leftAnimation[ANIM_WALK].speed = 0;
		rightAnimation[ANIM_WALK].speed = 0;
		leftAnimation[ANIM_IDLE_2].speed = 0;
		rightAnimation[ANIM_IDLE_2].speed = 0;
		leftAnimation[ANIM_EAT].speed = 0;
		rightAnimation[ANIM_EAT].speed = 0;
		leftAnimation[ANIM_FALL_ASLEEP].speed = 0;
		rightAnimation[ANIM_FALL_ASLEEP].speed = 0;
		leftAnimation[ANIM_WAKE_UP].speed = 0;
		rightAnimation[ANIM_WAKE_UP].speed = 0;
		leftAnimation[ANIM_SLEEPING].speed = 0;
		rightAnimation[ANIM_SLEEPING].speed = 0;
		leftAnimation[ANIM_ATTACK].speed = 0;
		rightAnimation[ANIM_ATTACK].speed = 0;
		leftAnimation[ANIM_MAKE_GEM].speed = 0;
		rightAnimation[ANIM_MAKE_GEM].speed = 0;
		leftAnimation[ANIM_DEAD].speed = 0;
		rightAnimation[ANIM_DEAD].speed = 0;
		
		// The damage clip's speed is saved before it is zeroed, so with an attack at 1.5, Unfreeze
		// later restores 1.5.
		attackSpeedBeforeFreeze = dragonAnimation["dragonDamageDeal"].speed;
		dragonAnimation["dragonDamageDeal"].speed = 0;
	}
	
	public void UnfreezeAnimation() {
		
		// Every clip except attack goes back to speed 1, so a run at speed 2 resumes at walk
		// speed.
		leftAnimation[ANIM_WALK].speed = 1;
		rightAnimation[ANIM_WALK].speed = 1;
		leftAnimation[ANIM_IDLE_2].speed = 1;
		rightAnimation[ANIM_IDLE_2].speed = 1;
		leftAnimation[ANIM_EAT].speed = 1;
		rightAnimation[ANIM_EAT].speed = 1;
		leftAnimation[ANIM_FALL_ASLEEP].speed = 1;
		rightAnimation[ANIM_FALL_ASLEEP].speed = 1;
		leftAnimation[ANIM_WAKE_UP].speed = 1;
		rightAnimation[ANIM_WAKE_UP].speed = 1;
		leftAnimation[ANIM_SLEEPING].speed = 1;
		rightAnimation[ANIM_SLEEPING].speed = 1;
		// Attack clips take the saved speed, matching the damage clip.
		leftAnimation[ANIM_ATTACK].speed = attackSpeedBeforeFreeze;
		rightAnimation[ANIM_ATTACK].speed = attackSpeedBeforeFreeze;
		leftAnimation[ANIM_MAKE_GEM].speed = 1;
		rightAnimation[ANIM_MAKE_GEM].speed = 1;
		leftAnimation[ANIM_DEAD].speed = 1;
		rightAnimation[ANIM_DEAD].speed = 1;
		
		dragonAnimation["dragonDamageDeal"].speed = attackSpeedBeforeFreeze;
	}
}
