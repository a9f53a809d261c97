/*
 * Moves a mage along waypoints into a walking area through WayPointMover, then between random
 * positions in that area with iTween, reporting each arrival with a CastPointReached message.
 * RunAway tweens back to the second incoming waypoint and hands the mover the first two in
 * reverse, ending with RunAwayReached. The onRun flag decides which of these LastWaypointReached
 * continues, so WalkToArea must run before RunAway to fill incomingWaypoints.
 */
using UnityEngine;

public class MageWalkingScript : MonoBehaviour {
	
	private DoubleModelController modelController;
	
	private WayPointMover mover;
	
	private WayPoint[] incomingWaypoints;
	
	private bool onRun;
	private Area walkingArea;
	
	private Timer pauseTimer;
	private bool paused;
	
	public float walkSpeed = 1.3f;
	public float runSpeed = 3f;
	
	
	
	
	void Start () {
		mover = GetComponent<WayPointMover>();
		
		mover.NextWaypointScheduled += NextWaypointScheduled;
		mover.LastWaypointReached += LastWaypointReached;
		
		modelController = gameObject.GetComponent<DoubleModelController>();
		modelController.FaceToLeft();
		
		walkingArea = Managers.Objects.WalkingArea.GetComponent<Area>();
		
		pauseTimer = new Timer();
		pauseTimer.Time = 0.5f;
		pauseTimer.AutoOff = true;
		pauseTimer.TimeIsUpEvent += UnPause;
		pauseTimer.Active = false;
	}
	
	
	public void RunAway() {
		// Ignored while already running; only WalkToArea clears onRun.
		if (onRun) return;
		
		onRun = true;
		
		// Go to first waypoint
		Vector3 position = incomingWaypoints[1].GetRandomXZPointGlobal();
		
		// Face left or right
		modelController.FaceTo(position);
		
		float time = GetTimeToTravel(position, runSpeed);
		
		// Only x and z are tweened, so the height stays as it is.
		iTween.MoveTo(gameObject, iTween.Hash(
							"x", position.x,
							"z", position.z,
							"time", time,
							"easetype", iTween.EaseType.linear,
							"oncomplete", "TriggerRunAwayWaypointReached"));
	}
	
	private void TriggerRunAwayWaypointReached() {
		// Give waypoint array to mover
		mover.waypoints = new WayPoint[]{incomingWaypoints[1], incomingWaypoints[0]};
		
		mover.speed = runSpeed;
		
		// Start moving
		mover.Go();
	}
	
	
	public void WalkToArea(WayPoint[] waypoints) {
		onRun = false;
		
		incomingWaypoints = waypoints;
		
		mover.useRandom = true;
		mover.waypoints = waypoints;
		mover.speed = walkSpeed;
		
		mover.Go();
	}
	
	private void NextWaypointScheduled(Vector3 nextWaypointPosition) {
		modelController.FaceTo(nextWaypointPosition);
	}
	
	private void LastWaypointReached() {
		
		if (onRun) {
			SendMessage("RunAwayReached");
		} else {
			WalkToNextCastingPoint();	
		}
		 
	}
	
	public void WalkToNextCastingPoint() {
		Vector3 position = walkingArea.GetRandomPositionFromArea();
		
		// Face left or right
		modelController.FaceTo(position);
		
		float time = GetTimeToTravel(position, walkSpeed);
		
		iTween.MoveTo(gameObject, iTween.Hash(
							"x", position.x,
							"z", position.z,
							"time", time,
							"easetype", iTween.EaseType.linear,
							"oncomplete", "TriggerCastPointReached"));
	}
	
	private void TriggerCastPointReached() {
		// RequireReceiver makes Unity log an error if no component on this GameObject handles the
		// message.
		SendMessage("CastPointReached", SendMessageOptions.RequireReceiver);
	}
	
	
	// Time interval needed to travel
	private float GetTimeToTravel(Vector3 target, float speed) {
		return GetTimeToTravel(transform.position, target, speed);
	}
	
	// Time interval needed to travel
	private float GetTimeToTravel(Vector3 start, Vector3 target, float speed) {
		// Example: 6.5 units at walkSpeed 1.3 gives a 5 second tween.
		float distance = Vector3.Distance(start, target);
		return distance / speed;
	}
	
	/// <summary>
	/// Each call restarts the half-second timer, so repeated hits keep the tween paused until 0.5 s
	/// pass without one.
	/// </summary>
	public void Pause() {
		if (!paused) {
			iTween.Pause(gameObject);
			paused = true;
		}
		
		pauseTimer.Active = true;
		pauseTimer.ResetTime();	
	}
	
	private void UnPause() {
		if (paused) {
			iTween.Resume(gameObject);
			paused = false;
		}
	}
	
	/// <summary>
	/// The timer is advanced here, so UnPause can only fire while this component updates.
	/// </summary>
	void Update() {
		pauseTimer.Update(Time.deltaTime);
	}
}
