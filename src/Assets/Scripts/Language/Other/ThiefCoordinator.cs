/// <summary>
/// Runs a thief's mission: it picks a random chest, sneaks to it, steals for stealingTime seconds,
/// then runs away with the chest's gems hidden under the thief. ThiefWalkingScript reports arrival
/// through the ChestReached and RunAwayReached messages. HeroKilled drops the loot on the floor as
/// pickups and sends the thief running. hasLoot chooses between the bag and plain animations for
/// running and being hit.
/// </summary>
[UnityEngine.RequireComponent(typeof(HeroKillingScript))]
[UnityEngine.RequireComponent(typeof(ThiefWalkingScript))]
[UnityEngine.RequireComponent(typeof(ThiefAnimator))]
public class ThiefCoordinator : AbstractHeroCoordinator
{
	public float stealingTime = 2f;

	private ThiefAnimator anim;

	private ThiefWalkingScript walk;

	private Timer stealingTimer;

	private UnityEngine.GameObject targetChest;

	private bool hasLoot;

	private void Start()
	{
		anim = this.GetComponent<ThiefAnimator>();
		walk = this.GetComponent<ThiefWalkingScript>();
		stealingTimer = new Timer();
		stealingTimer.AutoOff = true;
		stealingTimer.Time = this.stealingTime;
		stealingTimer.TimeIsUpEvent += ChestLooted;
		// The timer stays inactive until ChestReached starts it; when stealingTime elapses, it
		// calls ChestLooted.
		stealingTimer.Active = false;
	}

	private void Update()
	{
		stealingTimer.Update(UnityEngine.Time.deltaTime);
	}

	public override void GoOnMission(WayPoint[] startingWaypoints)
	{
		targetChest = Managers.Objects.ChestManager.GetRandomChest();
		// With no chest to rob, the thief is removed at once.
		if (targetChest == null)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else
		{
			walk.WalkToChest(startingWaypoints, targetChest.transform);
			anim.AnimSneak();
		}
	}

	private void ChestReached()
	{
		anim.AnimSteal();
		stealingTimer.Active = true;
	}

	private void RunAwayReached()
	{
		TriggerHeroLeft();
		UnityEngine.Object.Destroy(this.gameObject, 0.5f);
	}

	private void ChestLooted()
	{
		// hasLoot comes from the gem count before the gems are moved, so an empty chest gives a
		// plain run.
		hasLoot = targetChest.GetComponent<Chest>().GetNumberOfGemsInChest() > 0;
		if (hasLoot)
		{
			anim.AnimRunBag();
		}
		else
		{
			anim.AnimRun();
		}
		walk.RunAway();
		foreach (GemScript gemScript in targetChest.GetComponent<Chest>().GetAllGems())
		{
			// Gems become children of the thief at its origin with their renderers off, so they
			// travel with it unseen. TriggerGemCountChanged then tells listeners the chest has
			// changed.
			gemScript.transform.parent = base.transform;
			gemScript.transform.localPosition = UnityEngine.Vector3.zero;
			foreach (UnityEngine.Renderer renderer in gemScript.gameObject.GetComponentsInChildren<UnityEngine.Renderer>())
			{
				renderer.enabled = false;
			}
		}
		Managers.Objects.ChestManager.TriggerGemCountChanged();
	}

	private void HeroKilled()
	{
		// DropLoot needs hasLoot still true, so it runs before the flag is cleared. RunAway then
		// uses the no-bag animation.
		DropLoot();
		hasLoot = false;
		RunAway();
		this.CreateHeroEssence();
	}

	private void HeroHitMessage()
	{
		if (hasLoot)
		{
			anim.AnimHitBag();
		}
		else
		{
			anim.AnimHit();
		}
		// A hit pauses the tween movement, and ThiefWalkingScript resumes it 0.5 s after the last
		// hit.
		walk.Pause();
	}

	public override void RunAway()
	{
		this.MakeThiefNonClickable();
		// Stops a steal in progress, so ChestLooted cannot fire once the thief is running.
		stealingTimer.Active = false;
		if (hasLoot)
		{
			anim.AnimRunBag();
		}
		else
		{
			anim.AnimRun();
		}
		walk.RunAway();
		this.TriggerHeroOnRun();
	}

	private void MakeThiefNonClickable()
	{
		base.GetComponentInChildren<UnityEngine.BoxCollider>().size = new UnityEngine.Vector3(0.01f, 0.01f, 0.01f);
	}

	private void DropLoot()
	{
		if (!hasLoot)
		{
			return;
		}
		foreach (GemScript gemScript in base.GetComponentsInChildren<GemScript>())
		{
			foreach (UnityEngine.Renderer renderer in gemScript.gameObject.GetComponentsInChildren<UnityEngine.Renderer>())
			{
				renderer.enabled = true;
			}
			gemScript.transform.parent = Managers.Objects.SweepingFloor.transform;
			// Each gem lands at a random point within 1 unit of the thief on the XZ plane; a
			// circle point (0.3, 0.5) gives offset (0.3, 0, 0.5).
			UnityEngine.Vector2 circlePoint = UnityEngine.Random.insideUnitCircle;
			UnityEngine.Vector3 offset = new UnityEngine.Vector3(circlePoint.x, 0f, circlePoint.y);
			gemScript.transform.position = base.transform.position + offset;
			gemScript.gameObject.animation.Play("gemScale");
			gemScript.gameObject.GetComponent<GemPickUp>().enabled = true;
		}
	}
}
