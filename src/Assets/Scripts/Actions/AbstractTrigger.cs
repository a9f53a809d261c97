/*
 * Base of the triggers. Unless deactivated, SendTriggerOn and SendTriggerOff send TriggerOn or
 * TriggerOff with this triggerID to every script on the same GameObject, and the public Manually
 * methods let buttons fire them.
 */
using UnityEngine;

public abstract class AbstractTrigger : MonoBehaviour
{
	public bool deactivated;

	public int triggerID;

	protected void SendTriggerOn ()
	{
		if (!deactivated) {
			SendMessage ("TriggerOn", triggerID, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected void SendTriggerOff ()
	{
		if (!deactivated) {
			SendMessage ("TriggerOff", triggerID, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SendTriggerOnManually ()
	{
		SendTriggerOn ();
	}

	public void SendTriggerOffManually ()
	{
		SendTriggerOff ();
	}
}
