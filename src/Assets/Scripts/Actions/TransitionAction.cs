/*
 * Moves the object with iTween to endPositionOn on the on trigger and to endPositionOff on the off
 * trigger. Each has its own delay, duration and easing. With useMeAsStartPosition off, the object
 * first jumps to the matching start position.
 */
using UnityEngine;

public class TransitionAction : AbstractAction
{
	public float delayOn;
	public float delayOff;
	public float timeOn = 1.0f;
	public float timeOff = 1.0f;
	public bool useLocalPosition = true;
	public bool useMeAsStartPosition = true;
	public Vector3 startPositionOn;
	public Vector3 endPositionOn;
	public Vector3 startPositionOff;
	public Vector3 endPositionOff;
	public iTween.EaseType typeOn = iTween.EaseType.linear;
	public iTween.EaseType typeOff = iTween.EaseType.linear;

	protected override void DoTriggerOn ()
	{
		if (!useMeAsStartPosition) {
			// The jump always sets the local position, while the tween treats its target as local
			// or world according to useLocalPosition.
			gameObject.transform.localPosition = startPositionOn;
		}

		iTween.MoveTo (gameObject, iTween.Hash ("islocal", useLocalPosition, "position", endPositionOn, "delay", delayOn, "time", timeOn, "easetype", typeOn));
	}
	
	protected override void DoTriggerOff ()
	{
		if (!useMeAsStartPosition) {
			gameObject.transform.localPosition = startPositionOff;
		}

		iTween.MoveTo (gameObject, iTween.Hash ("islocal", useLocalPosition, "position", endPositionOff, "delay", delayOff, "time", timeOff, "easetype", typeOff));
	}
}
