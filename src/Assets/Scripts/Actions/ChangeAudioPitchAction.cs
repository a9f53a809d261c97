/*
 * Sets the pitch of every listed AudioSource to changedValue on the on trigger and to normalValue
 * on the off trigger. The change is either immediate or gradual. In gradual mode, Update samples a
 * GradualFloatChanger each frame while inProgress is set.
 */
using UnityEngine;

public class ChangeAudioPitchAction : AbstractAction
{
	public float normalValue = 1.0f;
	public float changedValue;
	public bool changeGradually;
	public float gradualChangeSpeed = 1.0f;

	public AudioSource[] audioSources;

	private GradualFloatChanger floatChanger;
	private bool inProgress;

	private void Start ()
	{
		floatChanger = new GradualFloatChanger ();
		// The speed is copied once here, so later edits to gradualChangeSpeed do not reach the
		// changer.
		floatChanger.GradualChangeSpeed = gradualChangeSpeed;
	}

	protected override void DoTriggerOn ()
	{
		if (changeGradually) {
			floatChanger.SetValueGradually (normalValue, changedValue);
			// Update copies the changer's current value to the sources each frame from now on.
			// This flag is cleared only by an immediate change.
			inProgress = true;
		} else {
			SetPitch (changedValue);
			inProgress = false;
		}
	}
	
	protected override void DoTriggerOff ()
	{
		if (changeGradually) {
			floatChanger.SetValueGradually (changedValue, normalValue);
			inProgress = true;
		} else {
			SetPitch (normalValue);
			inProgress = false;
		}
	}

	private void Update ()
	{
		if (inProgress) {
			floatChanger.Update (Time.deltaTime);
			SetPitch (floatChanger.ActualValue);
		}
	}

	private void SetPitch (float pitch)
	{
		foreach (AudioSource audioSource in audioSources) {
			audioSource.pitch = pitch;
		}
	}
}
