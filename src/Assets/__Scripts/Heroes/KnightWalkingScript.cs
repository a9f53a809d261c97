/*
 * Moves a knight by three means: a WayPointMover for waypoint paths, a HomingScript for chasing a
 * dragon, and iTween MoveTo for straight moves to a random point, a fighting position or the first
 * leg of a retreat. The end of each move is reported to sibling components by SendMessage, and the
 * coordinator answers with the next call here. Start must run before any public method, since it
 * caches components, wires the mover and homing events and builds the pause timer. WalkToArea must
 * come before RunAway, which retraces the stored entry waypoints.
 */
using UnityEngine;

[RequireComponent(typeof(HomingScript))]
public class KnightWalkingScript : MonoBehaviour {
	
	private DoubleModelController modelController;
	
	private HomingScript homing;
	
	private WayPointMover mover;
	
	/// <summary>
	/// Entry path saved by WalkToArea; RunAway needs at least two entries and goes back through
	/// index 1, then index 0.
	/// </summary>
	private WayPoint[] incomingWaypoints;
	
	private bool onRun;
	private Area walkingArea;
	private GameObject dragon;
	
	private bool homingDragon;
	
	private Timer pauseTimer;
	private bool paused;
	
	private bool dragonReached;
	private bool homingEnabled;
	
	public float walkSpeed = 1.3f;
	public float runSpeed = 3f;
	
	public float fightingOffsetX = 1f;
	
	private float zRandomOffset = 1f;
	
	void Start () {
		mover = GetComponent<WayPointMover>();
		
		mover.NextWaypointScheduled += NextWaypointScheduled;
		mover.LastWaypointReached += LastWaypointReached;
		
		modelController = gameObject.GetComponent<DoubleModelController>();
		modelController.FaceToLeft();
		
		homing = gameObject.GetComponent<HomingScript>();
		homing.speed = walkSpeed;
		// The homing component is kept and starts disabled; WalkToDragon enables it and
		// HomingDragonReached turns it off again.
		homing.autoDestroyAtTarget = false;
		homing.enabled = false;
		homing.turnToTarget = false;
		
		homing.TargetReached += HomingDragonReached;
		
		walkingArea = Managers.Objects.WalkingArea.GetComponent<Area>();
		
		// Half-second timer that ends a hit pause; it starts inactive, Pause arms it and UnPause
		// runs when it expires.
		pauseTimer = new Timer();
		pauseTimer.Time = 0.5f;
		pauseTimer.AutoOff = true;
		pauseTimer.TimeIsUpEvent += UnPause;
		pauseTimer.Active = false;
	}
	
	
	public void RunAway() {
		if (onRun) return;
		
		// Homing is switched off first so the chase cannot pull against the iTween move toward the
		// exit.
		homing.enabled = false;
		homingDragon = false;
		
		onRun = true;
		
		// Go to first waypoint
		Vector3 position = incomingWaypoints[1].GetRandomXZPointGlobal();
		
		// Face left or right
		modelController.FaceTo(position);
		
		float time = GetTimeToTravel(position, runSpeed);
		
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
		
		homingDragon = false;
	}
	
	private void NextWaypointScheduled(Vector3 nextWaypointPosition) {
		modelController.FaceTo(nextWaypointPosition);
	}
	
	private void LastWaypointReached() {
		
		if (onRun) {
			SendMessage("RunAwayReached");
		} else {
			TriggerAreaReachedMessage();	
		}
		 
	}
	
	private void TriggerAreaReachedMessage() {
		SendMessage("AreaReachedMessage");	
	}
	
	public void WalkToDragon(GameObject dragon) {
		this.dragon = dragon;
		
		Vector3 position = dragon.transform.position;
		
		modelController.FaceTo(position);
		
		homing.target = dragon.transform;
		
		homing.enabled = true;
		
		// Reset so HomingDragonReached sends DragonReachedMessage only once for this chase, even
		// if TargetReached fires repeatedly.
		dragonReached = false;
		
		homingDragon = true;
		
	}
	
	public void WalkToRandomArea() {
		
		homing.target = null;
		homing.enabled = false;
		
		homingDragon = false;
		
		
		Vector3 position = walkingArea.GetRandomPositionFromArea();
		
		// Face left or right
		modelController.FaceTo(position);
		
		float time = GetTimeToTravel(position, walkSpeed);
		
		iTween.MoveTo(gameObject, iTween.Hash(
							"x", position.x, 
							"z", position.z,
							"time", time,
							"easetype", iTween.EaseType.linear,
							"oncomplete", "TriggerAreaReachedMessage"));
	}
	
	private void HomingDragonReached(Transform target) {
		if (!dragonReached) {
			dragonReached = true;
			homing.enabled = false;
			SendMessage("DragonReachedMessage", SendMessageOptions.RequireReceiver);
		}
		
	}
	
	
	public void AlignToDragon(GameObject dragon) {
		// The knight stands on whichever side of the dragon it is already on, and equal x counts
		// as the left side. Example: knight at x 3, dragon at x 5 and offset 1 gives x 4. z is
		// then moved by up to one unit either way.
		bool leftSideLeves = transform.position.x <= dragon.transform.position.x;
		float x;
		if (leftSideLeves) {
			x = dragon.transform.position.x - fightingOffsetX;
		} else {
			x = dragon.transform.position.x + fightingOffsetX;
		}
		
		float z = dragon.transform.position.z + Random.Range(-zRandomOffset, zRandomOffset);
		
		Vector3 position = new Vector3(x, dragon.transform.position.y, z);
		
		float time = GetTimeToTravel(position, walkSpeed);
		
		iTween.MoveTo(gameObject, iTween.Hash(
							"x", position.x, 
							"z", position.z,
							"time", time,
							"easetype", iTween.EaseType.linear,
							"oncomplete", "TriggerAlignmentPositionReached"));
		
	}
	
	private void TriggerAlignmentPositionReached() {
		SendMessage("AlignmentPositionReachedMessage", SendMessageOptions.RequireReceiver);
	}
	

	// Time interval needed to travel
	private float GetTimeToTravel(Vector3 target, float speed) {
		return GetTimeToTravel(transform.position, target, speed);
	}
	
	// Time interval needed to travel
	private float GetTimeToTravel(Vector3 start, Vector3 target, float speed) {
		// Duration for iTween's linear moves, so speed stays constant: 6.5 units at walkSpeed 1.3
		// takes 5 seconds.
		float distance = Vector3.Distance(start, target);
		return distance / speed;
	}
	
	void Update() {
		if (homingDragon) {
			// While chasing, the facing is refreshed every frame so it follows the dragon's
			// current position.
			modelController.FaceTo(dragon.transform.position);
		}
		
		// The timer is advanced only here, so a pause ends only while this component is updating.
		pauseTimer.Update(Time.deltaTime);
	}
	
	public void Pause() {
		// Only the first hit of a pause saves the homing state, so a later hit cannot overwrite it
		// with the already disabled value. A hit during a pause just restarts the timer, so the
		// knight stays still until 0.5 seconds after the last hit.
		if (!paused) {
			iTween.Pause(gameObject);
			paused = true;
			
			homingEnabled = homing.enabled;
			
			homing.enabled = false;
			
		}
		
		pauseTimer.Active = true;
		pauseTimer.ResetTime();	
	}
	
	private void UnPause() {
		if (paused) {
			iTween.Resume(gameObject);
			paused = false;
			
			// Restores homing as it was when the pause began, so an interrupted chase resumes and
			// a walk without homing stays that way.
			homing.enabled = homingEnabled;
		}
	}
}
