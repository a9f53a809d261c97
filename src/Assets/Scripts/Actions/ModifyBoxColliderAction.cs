/*
 * Sets the required BoxCollider's size and center to one preset on the on trigger and to another
 * on the off trigger. Unset presets are zero vectors.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ModifyBoxColliderAction : AbstractAction
{
	public Vector3 onSize;
	public Vector3 onCenter;

	public Vector3 offSize;
	public Vector3 offCenter;

	protected override void DoTriggerOn ()
	{
		BoxCollider collider = GetComponent<BoxCollider> ();
		collider.size = onSize;
		collider.center = onCenter;
	}
	
	protected override void DoTriggerOff ()
	{
		BoxCollider collider = GetComponent<BoxCollider> ();
		collider.size = offSize;
		collider.center = offCenter;
	}
}
