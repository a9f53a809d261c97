/*
 * Destroys its own game object after a delay that starts with the on trigger; the off trigger does
 * nothing.
 */
using UnityEngine;

public class AutoDestroyAction : AbstractAction
{
	public enum TIME_MODE
	{
		RANDOM,
		MAX
	}

	public TIME_MODE timeMode = TIME_MODE.MAX;
	public float timeBeforeDestroyMin = 5.0f;
	public float timeBeforeDestroyMax = 10.0f;

	private float remainingTimeToDestroy;

	private Timer timer;

	private void Awake ()
	{
		timer = new Timer ();
		// The delay is drawn once, in Awake. Every later on trigger therefore reuses it. In RANDOM
		// mode with min 5 and max 10 it is one value in that range.
		timer.Time = GetNewTimeToDestroy ();
		timer.AutoOff = true;
		timer.TimeIsUpEvent += DestroyMyself;
		// Created inactive, so the countdown is armed only by DoTriggerOn.
		timer.Active = false;
	}

	private void Update ()
	{
		timer.Update (Time.deltaTime);
	}

	private void DestroyMyself ()
	{
		Object.Destroy (gameObject);
	}

	private float GetNewTimeToDestroy ()
	{
		if (timeMode == TIME_MODE.RANDOM) {
			return Random.Range (timeBeforeDestroyMin, timeBeforeDestroyMax);
		}
		return timeBeforeDestroyMax;
	}

	protected override void DoTriggerOn ()
	{
		timer.Active = true;
	}
	
	protected override void DoTriggerOff ()
	{
	}
}
