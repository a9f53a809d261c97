/*
 * Base of the actions. A trigger's TriggerOn or TriggerOff message reaches every script on the
 * object, but only actions whose triggerID matches and that are not deactivated run DoTriggerOn or
 * DoTriggerOff. The Manually methods skip the ID check.
 */
using UnityEngine;

public abstract class AbstractAction : MonoBehaviour
{
	public bool deactivated;

	public int triggerID;

	public void TriggerOn (int triggerID)
	{
		if (triggerID == this.triggerID && !deactivated) {
			DoTriggerOn ();
		}
	}

	public void TriggerOff (int triggerID)
	{
		if (triggerID == this.triggerID && !deactivated) {
			DoTriggerOff ();
		}
	}

	public void TriggerOnManually ()
	{
		if (!deactivated) {
			DoTriggerOn ();
		}
	}

	public void TriggerOffManually ()
	{
		if (!deactivated) {
			DoTriggerOff ();
		}
	}

	protected abstract void DoTriggerOn ();

	protected abstract void DoTriggerOff ();
}
