/*
 * Turns an on trigger into a delayed signal. Each on trigger draws a new delay, resets the timer
 * and starts it. When the time is up, the signal is sent as on or off according to sendOn. Off
 * stops the timer only when offTriggerable is set. triggerOnStart lets the timer run from Awake.
 */
using UnityEngine;

public class TimeTriggerTransformingAction : AbstractTriggerTransformingAction
{
	public enum TIME_TYPE
	{
		MAX,
		RANDOM
	}

	public TIME_TYPE type;
	public bool triggerOnStart;
	public float time;
	public float timeMin;
	public bool autoOff = true;
	public bool offTriggerable;
	public bool sendOn = true;

	private Timer timer;

	private void Awake ()
	{
		timer = new Timer ();
		// The first delay is drawn here for a start in Awake. Each on trigger replaces it.
		timer.Time = GetNextTime ();
		timer.AutoOff = autoOff;
		timer.TimeIsUpEvent += SendTrigger;
		timer.Active = triggerOnStart;

	}

	private void SendTrigger ()
	{
		if (sendOn) {
			SendTriggerOn ();
		} else {
			SendTriggerOff ();
		}
	}

	protected override void DoTriggerOn ()
	{
		timer.Time = GetNextTime ();
		timer.ResetTime ();
		timer.Active = true;
	}
	
	protected override void DoTriggerOff ()
	{
		if (offTriggerable) {
			timer.Active = false;
		}
	}

	private void Update ()
	{
		timer.Update (Time.deltaTime);
	}
	
	private float GetNextTime ()
	{
		if (type == TIME_TYPE.MAX) {
			return time;
		}
		// In RANDOM mode time is the upper bound. For example, timeMin 1 and time 3 give a delay
		// between 1 and 3.
		return Random.Range (timeMin, time);
	}
}
