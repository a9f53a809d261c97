/*
 * Moves the creature over the floor with iTween MoveTo on x and z only, using tween time =
 * distance / speed so each move runs at constant speed; 3 units at runSpeed 1.5 takes 2 seconds.
 * Each move faces the model toward its target, sends a start message (walking, running, heading to
 * nest) that a coordinator turns into an animation, and names an oncomplete method that sends the
 * arrival message. Wandering loops WalkToRandomWalkingPosition, IdleWaitAndGo, a random wait and
 * another walk.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(DoubleModelController))]
public class CreatureWalkingScript : MonoBehaviour
{
	public float superRunSpeed = 4f;
	
	public float idleWaitTimeMin = 2f;
	public float idleWaitTimeMax = 4f;

	private float walkSpeed = 0.7f;
	private float runSpeed = 1.5f;

	/// <summary>
	/// Cleared by every move command; a pending idle wait starts a new wander only if this is still
	/// true when the wait ends.
	/// </summary>
	private bool idle = true;
	private Area walkingArea;
	private DoubleModelController modelController;

	private bool runningToHero;
	private Vector3 predictedTargetPoint;

	public float WalkSpeed
	{
		get { return walkSpeed; }
		set { walkSpeed = value; }
	}

	public float RunSpeed
	{
		get { return runSpeed; }
		set { runSpeed = value; }
	}

	void Start()
	{
		modelController = GetComponent<DoubleModelController>();
		modelController.FaceToLeft();

		walkingArea = Managers.Objects.WalkingArea.GetComponent<Area>();
	}

	public void WalkToRandomWalkingPosition()
	{
		idle = false;

		Vector3 target = walkingArea.GetRandomPositionFromArea();

		float time = GetTimeToTravel(target, walkSpeed);

		modelController.FaceTo(target);

		// send walking message
		SendMessage("WalkingMessage");
	
		// iTween calls the "oncomplete" method by name on this object when the move ends, so
		// renaming IdleWaitAndGo breaks the wander loop.
		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"x", target.x,
				"z", target.z,
				"time", time,
				"easetype", iTween.EaseType.linear,
				"oncomplete", "IdleWaitAndGo"));
	}

	public void IdleWaitAndGo()
	{
		float time = Random.Range(idleWaitTimeMin, idleWaitTimeMax);
		IdleWaitAndGo(time);
	}
	
	private void IdleWaitAndGo(float waitTime)
	{
		StartCoroutine(IdleWaitCoroutine(waitTime));
	}

	IEnumerator IdleWaitCoroutine(float time)
	{
		idle = true;
		SendMessage("IdleMessage");

		yield return new WaitForSeconds(time);

		if (idle)
		{
			WalkToRandomWalkingPosition();
		}
	}

	public void WalkToNest()
	{
		idle = false;
		
		Vector3 target = gameObject.GetComponent<CreatureSleepingScript>().Nest.
			GetComponent<CreatureNest>().NestPoint.position;
		
		float time = GetTimeToTravel(target, superRunSpeed);
		
		modelController.FaceTo(target);
		
		SendMessage("HeadingToNestMessage");

		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"x", target.x,
				"z", target.z,
				"time", time,
				"easetype", iTween.EaseType.linear,
				"oncomplete", "TriggerNestPositionReached"));
	}

	private void TriggerNestPositionReached()
	{
		SendMessage("NestPositionReached", SendMessageOptions.DontRequireReceiver);
	}

	public void RunToPosition(Vector3 target)
	{
		idle = false;

		float time = GetTimeToTravel(target, runSpeed);

		modelController.FaceTo(target);

		SendMessage("RunningMessage");

		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"x", target.x,
				"z", target.z,
				"time", time,
				"easetype", iTween.EaseType.linear,
				"oncomplete", "TriggerTargetReached"));
	}

	private void TriggerTargetReached()
	{
		SendMessage("TargetReachedMessage", SendMessageOptions.DontRequireReceiver);
	}

	public void RunToHero(AbstractHeroCoordinator hero)
	{
		StartCoroutine(RunToHeroCoroutine(hero));
	}

	public bool RunningToHero
	{
		set { runningToHero = value; }
	}

	IEnumerator RunToHeroCoroutine(AbstractHeroCoordinator hero)
	{
		Vector3 position0 = hero.transform.position;
		
		runningToHero = true;
		
		// Yielding an int waits one frame, so the hero's motion is sampled across two consecutive
		// frames.
		yield return 3;
		
		if (runningToHero) {
			Vector3 position1 = hero.transform.position;
			
			Vector3 heroVector = position1 - position0;
			heroVector.Normalize();
			
			float distance = Vector3.Distance(hero.transform.position, transform.position);
			float magicNumber = 0.5f;
			
			// Leads the hero by half the current distance along its last direction: a hero moving
			// along +x and 4 units away gives a point 2 units ahead of it. If the hero did not
			// move, Normalize yields zero and the target is the hero itself.
			predictedTargetPoint = hero.transform.position + heroVector * distance * magicNumber;
			
			RunToPosition(predictedTargetPoint);
		}
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;

		// Zero means no prediction has been made yet, so nothing is drawn.
		if (predictedTargetPoint != Vector3.zero)
		{
			Gizmos.DrawLine(transform.position, predictedTargetPoint);
		}
	}

	private float GetTimeToTravel(Vector3 target, float speed)
	{
		return GetTimeToTravel(transform.position, target, speed);
	}

	private float GetTimeToTravel(Vector3 start, Vector3 target, float speed)
	{
		float distance = Vector3.Distance(start, target);
		return distance / speed;
	}

	public void Stop()
	{
		iTween.Stop(gameObject);
	}
}
