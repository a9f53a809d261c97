/*
 * Keeps the left and right models of a DoubleModelController animating in step, sending every
 * walk, run, hit and attack request to both, while attacks also play the knight's own Animation.
 */
using UnityEngine;

public class KnightAnimator : MonoBehaviour {
	
	private DoubleModelController modelController;
	
	private Animation leftAnimation;
	private Animation rightAnimation;
	
	private Animation knightAnimation;
	
	private readonly string ANIM_ATTACK = "attack";
	private readonly string ANIM_WALK = "walk";
	private readonly string ANIM_HIT = "hit";
	
	public float walkSpeedAnim = 1f;
	public float runSpeedAnim = 3f;
	
	void Start () {
		modelController = gameObject.GetComponent<DoubleModelController>();
		
		leftAnimation = modelController.leftModel.animation;
		rightAnimation = modelController.rightModel.animation;
		
		knightAnimation = animation;
		
		// Attack loops until another clip replaces it; hit runs at double speed on layer 2 so it
		// overrides the walk and attack clips on the default layer while it plays.
		leftAnimation[ANIM_ATTACK].wrapMode = WrapMode.Loop;
		rightAnimation[ANIM_ATTACK].wrapMode = WrapMode.Loop;
		
		leftAnimation[ANIM_HIT].speed = 2;
		rightAnimation[ANIM_HIT].speed = 2;
		
		leftAnimation[ANIM_HIT].layer = 2;
		rightAnimation[ANIM_HIT].layer = 2;
	}
	
	private void AnimWalk(float speed) {
		leftAnimation[ANIM_WALK].speed = speed;
		rightAnimation[ANIM_WALK].speed = speed;
		
		leftAnimation.CrossFade(ANIM_WALK);
		rightAnimation.CrossFade(ANIM_WALK);
	}
	
	public void AnimWalk() {
		AnimWalk(walkSpeedAnim);
	}
	
	public void AnimRun() {
		AnimWalk(runSpeedAnim);
	}
	
	/// <summary>
	/// Stopping first makes a repeated hit restart from its beginning instead of continuing the
	/// running one.
	/// </summary>
	public void AnimHit() {
		leftAnimation.Stop(ANIM_HIT);
		rightAnimation.Stop(ANIM_HIT);
		
		leftAnimation.CrossFade(ANIM_HIT);
		rightAnimation.CrossFade(ANIM_HIT);
	}
	
	public void AnimAttack() {
		leftAnimation.Play(ANIM_ATTACK);
		rightAnimation.Play(ANIM_ATTACK);
		
		knightAnimation.Play();
	}
	
	public void StopAttack() {
		if (knightAnimation != null) {
			knightAnimation.Stop();
		}
	}
}
