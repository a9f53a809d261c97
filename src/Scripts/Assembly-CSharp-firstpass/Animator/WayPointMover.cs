/*
 * Drives this object along the waypoints array one segment at a time with iTween. Go starts at
 * index 0. Each finished tween calls WayPointReached through iTween's oncomplete message, which
 * advances the index and starts the next segment. The last waypoint raises LastWaypointReached.
 * NextWaypointScheduled fires with each segment's target before its tween starts.
 */
using UnityEngine;

public class WayPointMover : MonoBehaviour
{
	public event WayPointMover.NextWayPointHandler NextWaypointScheduled;

	public event WayPointMover.LastWayPointHandler LastWaypointReached;

	private void Start()
	{
		this.actualWaypointIndex = 0;
	}

	public void Go()
	{
		this.actualWaypointIndex = 0;
		this.Go(this.actualWaypointIndex);
	}

	private void Go(int actualWP)
	{
		// N waypoints give N-1 segments: with three, segments 0 to 1 and 1 to 2 run, then index 2
		// ends the route; with one waypoint the route ends at once.
		if (actualWP < this.waypoints.Length - 1)
		{
			this.GoBetweenWaypoints(this.waypoints[actualWP], this.waypoints[actualWP + 1]);
		}
		else
		{
			this.LastWaypointReached();
		}
	}

	private void GoBetweenWaypoints(WayPoint wpFrom, WayPoint wpTo)
	{
		// With useRandom each segment starts at a fresh random point near the from-waypoint, and
		// the object snaps there before moving. Only x and z are tweened, so height is left as it
		// is.
		Vector3 fromPosition = (!this.useRandom) ? wpFrom.transform.position : wpFrom.GetRandomXZPointGlobal();
		Vector3 toPosition = (!this.useRandom) ? wpTo.transform.position : wpTo.GetRandomXZPointGlobal();
		this.NextWaypointScheduled(toPosition);
		float time = this.GetTimeToTravel(fromPosition, toPosition, this.speed);
		base.transform.position = fromPosition;
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			toPosition.x,
			"z",
			toPosition.z,
			"time",
			time,
			"easetype",
			iTween.EaseType.linear,
			"oncomplete",
			"WayPointReached"
		}));
	}

	private float GetTimeToTravel(Vector3 target, float speed)
	{
		return this.GetTimeToTravel(base.transform.position, target, speed);
	}

	/// <summary>
	/// Travel time is distance over speed: 5 units at speed 2 gives 2.5 seconds.
	/// </summary>
	private float GetTimeToTravel(Vector3 start, Vector3 target, float speed)
	{
		return Vector3.Distance(start, target) / speed;
	}

	private void WayPointReached()
	{
		this.actualWaypointIndex++;
		this.Go(this.actualWaypointIndex);
	}

	public WayPoint[] waypoints;

	private int actualWaypointIndex;

	public bool useRandom = true;

	public float speed = 1f;

	public delegate void NextWayPointHandler(Vector3 position);

	public delegate void LastWayPointHandler();
}
