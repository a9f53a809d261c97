/// <summary>
/// Moves the thief. WalkToChest sends it along the given waypoints at a random sneak speed through
/// WayPointMover. At the last waypoint, an iTween move carries it to the chest position offset by
/// -3 on z and then sends ChestReached. RunAway tweens to a random point of the second incoming
/// waypoint at runSpeed, then follows waypoints 1 and 0 back, and reaching the last one sends
/// RunAwayReached. Pause freezes tweens until 0.5 s after the latest hit.
/// </summary>
[UnityEngine.RequireComponent(typeof(WayPointMover))]
public class ThiefWalkingScript : UnityEngine.MonoBehaviour
{
	public float sneakSpeedMin = 1f;

	public float sneakSpeedMax = 1.2f;

	public float runSpeed = 3f;

	private DoubleModelController modelController;

	private float sneakSpeed;

	private WayPointMover mover;

	private WayPoint[] incomingWaypoints;

	private UnityEngine.Transform chest;

	private bool onRun;

	private UnityEngine.Vector3 chestOffset = new UnityEngine.Vector3(.0f, 0, -3f);

	private Timer pauseTimer;

	private bool paused;

	private void Start()
	{
		mover = GetComponent<WayPointMover>();
		mover.NextWaypointScheduled += NextWaypointScheduled;
		mover.LastWaypointReached += LastWaypointReached;
		modelController = this.gameObject.GetComponent<DoubleModelController>();
		modelController.FaceToLeft();
		// The speed is picked once per thief, between 1 and 1.2 with the default fields.
		sneakSpeed = UnityEngine.Random.Range(this.sneakSpeedMin, this.sneakSpeedMax);
		pauseTimer = new Timer();
		pauseTimer.Time = 0.5f;
		pauseTimer.AutoOff = true;
		pauseTimer.TimeIsUpEvent += UnPause;
		pauseTimer.Active = false;
	}

	public void RunAway()
	{
		// Looting and being killed can both call this, and the guard lets only the first one start
		// the escape tween.
		if (onRun)
		{
			return;
		}
		onRun = true;
		// This needs at least two incoming waypoints, so WalkToChest must have run first.
		UnityEngine.Vector3 targetPoint = incomingWaypoints[1].GetRandomXZPointGlobal();
		modelController.FaceTo(targetPoint);
		// The duration is distance over speed, so 9 units at runSpeed 3 take 3 s and the linear
		// tween keeps that speed.
		float timeToTravel = GetTimeToTravel(targetPoint, runSpeed);
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]
		{
			"x",
			targetPoint.x,
			"z",
			targetPoint.z,
			"time",
			timeToTravel,
			"easetype",
			iTween.EaseType.linear,
			"oncomplete",
			"TriggerRunAwayWaypointReached"
		}));
	}

	private void TriggerRunAwayWaypointReached()
	{
		// The escape path retraces the way in: the second waypoint first, then the first.
		mover.waypoints = new WayPoint[]
		{
			this.incomingWaypoints[1],
			this.incomingWaypoints[0]
		};
		mover.speed = runSpeed;
		mover.Go();
	}

	public void WalkToChest(WayPoint[] waypoints, UnityEngine.Transform chest)
	{
		onRun = false;
		this.chest = chest;
		incomingWaypoints = waypoints;
		mover.useRandom = true;
		mover.waypoints = waypoints;
		mover.speed = this.sneakSpeed;
		mover.Go();
	}

	private void NextWaypointScheduled(UnityEngine.Vector3 nextWaypointPosition)
	{
		modelController.FaceTo(nextWaypointPosition);
	}

	private void LastWaypointReached()
	{
		// The same callback ends both trips, and onRun tells the escape from the approach.
		if (onRun)
		{
			base.SendMessage("RunAwayReached");
			return;
		}
		UnityEngine.Vector3 targetPoint = chest.position + chestOffset;
		modelController.FaceTo(targetPoint);
		float timeToTravel = GetTimeToTravel(targetPoint, sneakSpeed);
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]
		{
			"x",
			targetPoint.x,
			"z",
			targetPoint.z,
			"time",
			timeToTravel,
			"easetype",
			iTween.EaseType.linear,
			"oncomplete",
			"TriggerChestReached"
		}));
	}

	private void TriggerChestReached()
	{
		// RequireReceiver makes Unity log an error if no component on the object handles
		// ChestReached.
		base.SendMessage("ChestReached", UnityEngine.SendMessageOptions.RequireReceiver);
	}

	private float GetTimeToTravel(UnityEngine.Vector3 target, float speed)
	{
		return GetTimeToTravel(transform.position, target, speed);
	}

	private float GetTimeToTravel(UnityEngine.Vector3 start, UnityEngine.Vector3 target, float speed)
	{
		float distance = UnityEngine.Vector3.Distance(start, target);
		return distance / speed;
	}

	public void Pause()
	{
		if (!paused)
		{
			iTween.Pause(this.gameObject);
			paused = true;
		}
		// Each hit restarts the 0.5 s timer, so a series of hits keeps the tween frozen until 0.5
		// s after the last one.
		pauseTimer.Active = true;
		pauseTimer.ResetTime();
	}

	private void UnPause()
	{
		if (paused)
		{
			iTween.Resume(this.gameObject);
			paused = false;
		}
	}

	private void Update()
	{
		// The pause timer counts only through this Update call, so it advances once per frame by
		// deltaTime.
		pauseTimer.Update(UnityEngine.Time.deltaTime);
	}
}
