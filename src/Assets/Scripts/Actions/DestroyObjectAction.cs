/*
 * Destroys a target on the on trigger, or on the off trigger when destroyOnOn is false. The target
 * is this object when destroyMyself is set, otherwise objectToDestroy, otherwise the child found
 * under childObjectNameToDestroy.
 */
using UnityEngine;

public class DestroyObjectAction : AbstractAction
{
	public GameObject objectToDestroy;
	public bool destroyOnOn = true;
	public bool destroyMyself = true;
	public string childObjectNameToDestroy = string.Empty;

	protected override void DoTriggerOn ()
	{
		if (destroyOnOn) {
			PerformDestruction ();
		}
	}
	
	protected override void DoTriggerOff ()
	{
		if (!destroyOnOn) {
			PerformDestruction ();
		}
	}

	private void PerformDestruction ()
	{
		if (destroyMyself) {
			Object.Destroy (gameObject);
		} else {
			if (objectToDestroy != null) {
				Object.Destroy (objectToDestroy);
			} else {
				GameObject childToDestroy = transform.FindChild (childObjectNameToDestroy).gameObject;
				Object.Destroy (childToDestroy);
			}
		}
	}
}
