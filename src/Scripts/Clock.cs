/*
 * Times a day in real time and turns the ClockHandPivot child one full turn over it. It raises
 * TimeIsUp at the end, and HalfWayThrough and FinishIsNear once each before that. Reset picks the
 * length from the current day number and rearms the one-shot flags.
 */
using UnityEngine;

public class Clock : MonoBehaviour {
	
	private float elapsedTime;
	private float timeToElapsed;
	
	private Transform peg;
	
	private bool done;
	private bool halfPassed;
	private bool finishIsNear;

	public float firstLevelTime = 30;
	public float secondLevelTime = 45;
	
	public float time = 60;
	public float finishIsNearTime = 4.5f;
	
	void Start () {
		peg = transform.Find("ClockHandPivot");
		if (peg == null) {
			Debug.LogError("No ClockHandPivot found!");
		}
		Reset();
	}
	
	void Update () {
		if (!done) {
			elapsedTime += Time.deltaTime;
			// Clamped so the hand stops exactly at 360 degrees. The milestone checks sit in the
			// else branch, so they are not raised on the frame that passes the end.
			if (elapsedTime > timeToElapsed) {
				elapsedTime = timeToElapsed;
				done = true;
				if (TimeIsUp != null) {
					TimeIsUp();
				}
			} else {
				if (!halfPassed && elapsedTime >= timeToElapsed / 2) {
					halfPassed = true;
					if (HalfWayThrough != null) {
						HalfWayThrough();
					}
				}
				// Example: with a 30 second day and finishIsNearTime 4.5, this fires at 25.5
				// seconds, and the half-way event fires at 15.
				if (!finishIsNear && elapsedTime >= timeToElapsed - finishIsNearTime) {
					finishIsNear = true;
					if (FinishIsNear != null) {
						FinishIsNear();
					}
				}
			}
			peg.localRotation = Quaternion.AngleAxis(elapsedTime / timeToElapsed * 360, new Vector3(0, 0, -1));
		}
	}
	
	public void Reset () {
		timeToElapsed = GetTime();
		done = false;
		halfPassed = false;
		finishIsNear = false;
		elapsedTime = 0;
		peg.localRotation = Quaternion.AngleAxis(0, new Vector3(0, 0, -1));
	}
	
	private float GetTime() {
		// Days 1 and 2 get their own lengths, and every later day uses time.
		if (Managers.Objects.DayCounter.Day == 1) {
			return firstLevelTime;
		} else if (Managers.Objects.DayCounter.Day == 2) {
			return secondLevelTime;
		} else {
			return time;
		}
	}
	
	public delegate void ClockHandler();
		
	public event ClockHandler TimeIsUp;
	public event ClockHandler HalfWayThrough;
	public event ClockHandler FinishIsNear;

}
