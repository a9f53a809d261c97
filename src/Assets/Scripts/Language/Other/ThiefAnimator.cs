/// <summary>
/// Drives the thief's two models in step, with every call sending the same animation command to
/// both the left and right Animation. Start sets clip speeds and puts both hit clips on layer 2, so
/// they take priority over clips on lower layers. Start must run before any Anim method, since the
/// Animation references are null until then. Callers pick the bag variants when the thief carries
/// loot.
/// </summary>
public class ThiefAnimator : UnityEngine.MonoBehaviour
{
	private DoubleModelController modelController;

	private UnityEngine.Animation leftAnimation;

	private UnityEngine.Animation rightAnimation;

	private readonly string ANIM_SNEAK = "sneak";

	private readonly string ANIM_RUN = "run";

	private readonly string ANIM_HIT = "hit";

	private readonly string ANIM_STEAL = "steal";

	private readonly string ANIM_STEALING = "stealing";

	private readonly string ANIM_RUN_BAG = "runBag";

	private readonly string ANIM_HIT_BAG = "hitBag";

	private void Start()
	{
		modelController = this.gameObject.GetComponent<DoubleModelController>();
		leftAnimation = modelController.leftModel.animation;
		rightAnimation = modelController.rightModel.animation;
		// Run clips play at 4x speed and hit clips at 2x.
		this.leftAnimation[this.ANIM_RUN].speed = 4f;
		this.rightAnimation[this.ANIM_RUN].speed = 4f;
		this.leftAnimation[this.ANIM_RUN_BAG].speed = 4f;
		this.rightAnimation[this.ANIM_RUN_BAG].speed = 4f;
		this.leftAnimation[this.ANIM_HIT].speed = 2f;
		this.rightAnimation[this.ANIM_HIT].speed = 2f;
		this.leftAnimation[this.ANIM_HIT].layer = 2;
		this.rightAnimation[this.ANIM_HIT].layer = 2;
		this.leftAnimation[this.ANIM_HIT_BAG].speed = 2f;
		this.rightAnimation[this.ANIM_HIT_BAG].speed = 2f;
		this.leftAnimation[this.ANIM_HIT_BAG].layer = 2;
		this.rightAnimation[this.ANIM_HIT_BAG].layer = 2;
	}

	public void AnimSneak()
	{
		this.leftAnimation.CrossFade(this.ANIM_SNEAK);
		this.rightAnimation.CrossFade(this.ANIM_SNEAK);
	}

	public void AnimHit()
	{
		// Stopping first restarts the hit from its beginning, so a repeated hit plays again
		// instead of continuing the current one.
		this.leftAnimation.Stop(this.ANIM_HIT);
		this.rightAnimation.Stop(this.ANIM_HIT);
		this.leftAnimation.CrossFade(this.ANIM_HIT);
		this.rightAnimation.CrossFade(this.ANIM_HIT);
	}

	public void AnimHitBag()
	{
		this.leftAnimation.Stop(this.ANIM_HIT_BAG);
		this.rightAnimation.Stop(this.ANIM_HIT_BAG);
		this.leftAnimation.CrossFade(this.ANIM_HIT_BAG);
		this.rightAnimation.CrossFade(this.ANIM_HIT_BAG);
	}

	public void AnimRun()
	{
		this.leftAnimation.CrossFade(this.ANIM_RUN);
		this.rightAnimation.CrossFade(this.ANIM_RUN);
	}

	public void AnimRunBag()
	{
		this.leftAnimation.CrossFade(this.ANIM_RUN_BAG);
		this.rightAnimation.CrossFade(this.ANIM_RUN_BAG);
	}

	public void AnimSteal()
	{
		this.leftAnimation.CrossFade(this.ANIM_STEAL);
		this.rightAnimation.CrossFade(this.ANIM_STEAL);
		// stealing is queued to follow steal, so the looping pose starts once steal ends.
		this.leftAnimation.CrossFadeQueued(this.ANIM_STEALING);
		this.rightAnimation.CrossFadeQueued(this.ANIM_STEALING);
	}
}
