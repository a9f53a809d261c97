/*
 * Switches Unity's global Time.timeScale to changedValue when triggered on and back to normalValue
 * when triggered off, either at once or by stepping a GradualFloatChanger every frame until it
 * reports it is done.
 */
using UnityEngine;

public class ChangeTimeScaleAction : AbstractAction
{
	public float normalValue = 1.0f;
	public float changedValue;
	public bool changeGradually;
	public float gradualChangeSpeed = 1.0f;
	
	private GradualFloatChanger floatChanger;
	private bool inProgress;
	private float lastRealTime;
	
	private void Start ()
	{
		floatChanger = new GradualFloatChanger ();
		floatChanger.GradualChangeSpeed = gradualChangeSpeed;
	}
	
	protected override void DoTriggerOn ()
	{
		if (changeGradually) {
			floatChanger.SetValueGradually (normalValue, changedValue);
			inProgress = true;
		} else {
			Time.timeScale = changedValue;
			inProgress = false;
		}
	}
	
	protected override void DoTriggerOff ()
	{
		if (changeGradually) {
			floatChanger.SetValueGradually (changedValue, normalValue);
			inProgress = true;
		} else {
			Time.timeScale = normalValue;
			inProgress = false;
		}
	}
	
	private void Update ()
	{
		if (inProgress) {
			// Real elapsed time is used because scaled time would slow down as timeScale drops;
			// lastRealTime is refreshed every frame, even when idle, so the first step covers only
			// one frame.
			floatChanger.Update (Time.realtimeSinceStartup - lastRealTime);
			Time.timeScale = floatChanger.ActualValue;
			inProgress = floatChanger.InProgress;
		}
		lastRealTime = Time.realtimeSinceStartup;
	}
}
