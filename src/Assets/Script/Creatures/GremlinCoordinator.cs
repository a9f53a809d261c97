/*
 * Receives the gremlin's SendMessage traffic and steers it between gems, the chest and its nest.
 * Gathering runs GemChosenMessage, a run to the gem, then TargetReachedMessage calling GemReached
 * with the pick-up length; ChestChosenMessage sets headingToChest for a gem-carrying run whose
 * arrival calls ChestReached with the drop length. headingToChest tells the shared running and
 * arrival messages which leg is underway. sleepCall, set by Sleep and cleared by WakeUp, blocks
 * new gathering moves meanwhile.
 */
using UnityEngine;

[RequireComponent(typeof(GremlinGemGatherScript))]
[RequireComponent(typeof(GremlinLevelScript))]
[RequireComponent(typeof(CreatureSleepingScript))]
[RequireComponent(typeof(CreatureWalkingScript))]
[RequireComponent(typeof(GremlinAnimator))]
public class GremlinCoordinator : AbstractCreatureCoordinator
{

	CreatureWalkingScript walk;
	CreatureSleepingScript sleep;
	GremlinAnimator animator;
	GremlinGemGatherScript gatherer;
	GremlinLevelScript level;

	private bool sleepCall = false;
	/// <summary>
	/// True from ChestChosenMessage until the chest is reached or Sleep runs.
	/// </summary>
	private bool headingToChest = false;

	public override bool Sleeping
	{
		get { return sleep.Sleeping; }
	}
	
	void Start()
	{
		walk = GetComponent<CreatureWalkingScript>();
		sleep = GetComponent<CreatureSleepingScript>();
		animator = GetComponent<GremlinAnimator>();
		gatherer = GetComponent<GremlinGemGatherScript>();
		level = GetComponent<GremlinLevelScript>();

		Managers.Player.Gremlin2Upgraded += RefreshLevel;
		Managers.Player.Gremlin3Upgraded += RefreshLevel;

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
		sleep.WakeUp(animator.GetLengthOfWakingUpAnim());
		walk.Stop();
	}
	
	public override void Sleep()
	{
		sleepCall = true;
		
		if (walk != null)
		{
			// A gem being carried to the chest is dropped on the ground first, and clearing the
			// flag keeps later running messages from using the gem-carrying clip.
			if (headingToChest)
			{
				headingToChest = false;
				gatherer.ReleaseGemOnGround();
			}
			
			walk.WalkToNest();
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
		if (headingToChest)
		{
			headingToChest = false;
			gatherer.ChestReached(animator.GetLengthOfDropGemAnim());
		}
		else
		{
			gatherer.GemReached(animator.GetLengthOfPickUpAnim());
		}
	}
	
	void RunningMessage()
	{
		if (sleepCall)
		{
			return;
		}
		
		if (headingToChest)
		{
			animator.AnimRunWithGem();
		}
		else
		{
			animator.AnimRun();
		}
	}
	
	void FallAsleepMessage()
	{
		animator.AnimSleep();
	}
	
	void WokenUpMessage()
	{
		walk.IdleWaitAndGo();
		gatherer.WokenUp();
	}

	void GemChosenMessage(GemScript gem)
	{
		if (sleepCall)
		{
			return;
		}
		
		// The gremlin stops half a unit toward +z of the gem.
		walk.RunToPosition(gem.transform.position + new Vector3(0f, 0f, 0.5f));
	}

	void GemBeingPickedUp()
	{
		animator.AnimPickUp();
	}

	void GemBeingDropped()
	{
		animator.AnimDropGem();
	}

	void ChestChosenMessage(GameObject chest)
	{
		if (sleepCall)
		{
			return;
		}
		
		headingToChest = true;

		// The gremlin stops 1.5 units toward -z of the chest.
		walk.RunToPosition(chest.transform.position + new Vector3(0f, 0f, -1.5f));
	}

	void NoGatheringMessage()
	{
		if (sleepCall)
		{
			return;
		}
		
		// Stop halts any tween still running before the wander loop restarts.
		walk.Stop();
		walk.IdleWaitAndGo();
	}

}
