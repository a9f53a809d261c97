/*
 * An action that sends its own TriggerOn or TriggerOff with outgoingTriggerID (1 by default) to
 * its object, so one trigger ID leads on to another.
 */
using UnityEngine;

public abstract class AbstractTriggerTransformingAction : AbstractAction
{
	public int outgoingTriggerID = 1;

	protected void SendTriggerOn ()
	{
		if (!deactivated) {
			SendMessage ("TriggerOn", outgoingTriggerID, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected void SendTriggerOff ()
	{
		if (!deactivated) {
			SendMessage ("TriggerOff", outgoingTriggerID, SendMessageOptions.DontRequireReceiver);
		}
	}
}
