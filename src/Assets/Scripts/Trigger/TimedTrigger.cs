/*
 * Sends an on or an off trigger, chosen by sendOn, after a delay that starts counting from Awake
 * with no incoming trigger. The delay is timeToTriggerMax, or in RANDOM mode a value between min
 * and max, which is 2 to 10 by default.
 */
using UnityEngine;

public class TimedTrigger : AbstractTrigger
{
	public enum TIME_TYPE
	{
		MAX,
		RANDOM
	}
	
	public TIME_TYPE type;
	public float timeToTriggerMin = 2.0f;
	public float timeToTriggerMax = 10.0f;
	public bool autoOff = true;
	public bool sendOn = true;

	private Timer timer;

	private void Awake ()
	{
		timer = new Timer ();
		timer.Time = GetTime ();
		timer.AutoOff = autoOff;
		timer.TimeIsUpEvent += SendTriggers;
		timer.Active = true;
	}

	private void Update ()
	{
		timer.Update (Time.deltaTime);
	}

	private float GetTime ()
	{
		if (type == TIME_TYPE.MAX) {
			return timeToTriggerMax;
		} else {
			return Random.Range (timeToTriggerMin, timeToTriggerMax);
		}
	}

	private void SendTriggers ()
	{
		if (sendOn) {
			SendTriggerOn ();
		} else {
			SendTriggerOff ();
		}
		// A new delay is drawn after each firing, so any later run of the timer uses a fresh
		// value.
		timer.Time = GetTime ();
	}
}
