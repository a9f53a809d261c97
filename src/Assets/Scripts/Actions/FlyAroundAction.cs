/*
 * On the on trigger, iTween moves the object along a three-point path: from its position, through
 * that position plus middlePointOffset, to endPosition. The default offset dips the path 2 units
 * down.
 */
using UnityEngine;

public class FlyAroundAction : AbstractAction
{
	public Vector3 endPosition;
	public float time = 1.0f;
	public iTween.EaseType type = iTween.EaseType.linear;
	public Vector3 middlePointOffset = new Vector3 (0.0f, -2.0f, 0.0f);

	protected override void DoTriggerOn ()
	{
		Vector3 middlePoint = transform.position + middlePointOffset;
		Vector3[] path = {transform.position, middlePoint, endPosition};
		iTween.MoveTo (gameObject, iTween.Hash ("path", path, "time", time, "easetype", type));
	}
	
	protected override void DoTriggerOff ()
	{
	}
}
