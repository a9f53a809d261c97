/*
 * Receives the messages the gnome's walking, sleeping and working scripts send by SendMessage and
 * turns each into an animation or the next step. Sleeping runs Sleep, WalkToNest,
 * HeadingToNestMessage (sprint), NestPositionReached, FallAsleep, FallAsleepMessage (sleep clip).
 * Debris work runs RemoveDebris, WorkOnDebrisStartedMessage, a run to the debris,
 * TargetReachedMessage (start work), then the removed or cancelled message into WorkEnded and back
 * to wandering. sleepCall, set by Sleep and cleared by WakeUp, makes the work and running handlers
 * ignore messages meanwhile.
 */
using UnityEngine;

[RequireComponent(typeof(CreatureSleepingScript))]
[RequireComponent(typeof(CreatureWalkingScript))]
[RequireComponent(typeof(GnomeLevelScript))]
[RequireComponent(typeof(GnomeWorkingScript))]
[RequireComponent(typeof(GnomeAnimator))]
public class GnomeCoordinator : AbstractCreatureCoordinator
{

	CreatureWalkingScript walk;
	CreatureSleepingScript sleep;
	GnomeAnimator animator;
	GnomeWorkingScript work;
	GnomeLevelScript level;

	private bool sleepCall = false;

	/// <summary>
	/// The gnome stops one unit toward -z from the debris position.
	/// </summary>
	private Vector3 derbisOffset = new Vector3(0f, 0f, -1f);

	public bool Engaged
	{
		get {
			return work.Engaged;
		}
	}

	public override bool Sleeping
	{
		get { return sleep.Sleeping; }
	}

	void Start()
	{
		walk = GetComponent<CreatureWalkingScript>();
		sleep = GetComponent<CreatureSleepingScript>();
		animator = GetComponent<GnomeAnimator>();
		work = GetComponent<GnomeWorkingScript>();
		level = GetComponent<GnomeLevelScript>();

		Managers.Player.Gnome2Upgraded += RefreshLevel;
		Managers.Player.Gnome3Upgraded += RefreshLevel;

		RefreshLevel();
	}

	private void RefreshLevel()
	{
		level.RefreshLevel();
	}

	public override void WakeUp()
	{
		sleepCall = false;
		animator.AnimWakeUp();
		// WokenUpMessage arrives only after the wake-up clip length, so wandering and resumed work
		// begin after the animation.
		sleep.WakeUp(animator.GetLengthOfWakingUpAnim());
		walk.Stop();
	}
	
	public override void Sleep()
	{
		sleepCall = true;
		
		// The fields are filled in Start; these checks let Sleep run earlier without a null
		// reference.
		if (walk != null)
		{
			walk.WalkToNest();
		}
		
		if (work != null)
		{
			work.StopWork();
		}
	}


	void WalkingMessage()
	{
		animator.AnimWalk();
	}

	void IdleMessage()
	{
		animator.AnimIdle();
	}

	void NestPositionReached()
	{
		sleep.FallAsleep();
	}

	void HeadingToNestMessage()
	{
		animator.AnimSuperRun();
	}

	void TargetReachedMessage()
	{
		work.StartWork();
		
		animator.AnimWork();
	}

	void RunningMessage()
	{
		if (sleepCall)
		{
			return;
		}

		animator.AnimRun();
	}

	void FallAsleepMessage()
	{
		animator.AnimSleep();
	}

	void WokenUpMessage()
	{
		walk.IdleWaitAndGo();
		work.WokenUp();
	}

	public void RemoveDebris(Debris debris)
	{
		if (sleepCall)
		{
			return;
		}
		
		work.RemoveDebris(debris);
		Managers.Objects.CreatureManager.CheckGnomes();
	}

	void WorkOnDebrisStartedMessage(Debris debris)
	{
		if (sleepCall)
		{
			return;
		}

		walk.RunToPosition(debris.transform.position + derbisOffset);
	}

	void WorkOnDebrisResumedMessage(Debris debris)
	{
		if (sleepCall)
		{
			return;
		}
		
		walk.RunToPosition(debris.transform.position + derbisOffset);
	}

	void DebrisRemovedMessage()
	{
		WorkEnded();
	}

	void DebrisWorkCancelledMessage()
	{
		WorkEnded();
	}

	private void WorkEnded()
	{
		if (sleepCall)
		{
			return;
		}

		walk.Stop();
		walk.IdleWaitAndGo();
		Managers.Objects.CreatureManager.CheckGnomes();
	}

	public override void BeingSold()
	{
		work.CancelWork();
	}
}
