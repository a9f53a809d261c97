/*
 * Mirrors every walk, run, hit and cast request onto both models of a DoubleModelController.
 * Casting also starts a coroutine that shows one magic-ball effect, and after magicBallsSwapTime
 * replaces it with a second one unless StopCast ran in between; the casting flag is what links the
 * two.
 */
using UnityEngine;
using System.Collections;

public class MageAnimator : MonoBehaviour {
	
	private DoubleModelController modelController;
	
	private Animation leftAnimation;
	private Animation rightAnimation;
	
	public Vector3 magicBallOffset = new Vector3(0,1,0);
	
	public GameObject magicBall1Particles;
	public GameObject magicBall2Particles;
	
	public Transform magicBallParentLeft;
	public Transform magicBallParentRight;
	
	private GameObject ball1;
	
	private bool casting;
	
	private readonly string ANIM_CAST = "cast";
	private readonly string ANIM_WALK = "walk";
	private readonly string ANIM_HIT = "hit";
	
	public float walkSpeedAnim = 1f;
	public float runSpeedAnim = 3f;
	
	public float magicBallsSwapTime = 3f;
	
	void Start () {
		modelController = gameObject.GetComponent<DoubleModelController>();
		
		leftAnimation = modelController.leftModel.animation;
		rightAnimation = modelController.rightModel.animation;
		
		// Hit plays at double speed on layer 2 so it overrides walking while it runs.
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
	
	public void AnimHit() {
		leftAnimation.Stop(ANIM_HIT);
		rightAnimation.Stop(ANIM_HIT);
		
		leftAnimation.CrossFade(ANIM_HIT);
		rightAnimation.CrossFade(ANIM_HIT);
	}
	
	public void AnimCast() {
		// Stopping all clips first lets cast start from the beginning whatever was playing,
		// including a running hit.
		leftAnimation.Stop();
		rightAnimation.Stop();
			
		leftAnimation.Play(ANIM_CAST);
		rightAnimation.Play(ANIM_CAST);
		
		StartCoroutine(AnimCastParticlesCoroutine());
	}
	
	private IEnumerator AnimCastParticlesCoroutine() {
		casting = true;
		
		ball1 = (GameObject)Instantiate(magicBall1Particles);
			
		// The effect is parented on the side the model faces at spawn time and keeps that parent
		// if the mage turns later.
		ball1.transform.parent = modelController.IsLeftFacing ? magicBallParentLeft : magicBallParentRight;
		ball1.transform.localPosition = magicBallOffset;
		
		yield return new WaitForSeconds(magicBallsSwapTime);
		
		// StopCast clears casting during the wait, which cancels the swap.
		if (casting) {
			Destroy(ball1);
			
			GameObject ball2 = (GameObject)Instantiate(magicBall2Particles);
			
			ball2.transform.parent = modelController.IsLeftFacing ? magicBallParentLeft : magicBallParentRight;
			ball2.transform.localPosition = magicBallOffset;
						
			casting = false;
		}
	}
		
	
	
	public void StopCast() {
		casting = false;
		if (ball1 != null) {
			Destroy(ball1);	
		}
	}
	
	/// <summary>
	/// Read from the left model only; both models use the same clip name.
	/// </summary>
	public float GetLengthOfCastAnim() {
		return leftAnimation[ANIM_CAST].length;
	}
}
