/*
 * Listens for TriggerOn or TriggerOff messages carrying incomingTriggerID and re-sends them on its
 * own object under new IDs. On maps to outgoingTriggerID_On and off maps to outgoingTriggerID_Off.
 * The message name for both comes from outgoingSignalIsOn, and deactivated silences everything.
 */
using UnityEngine;

public class IfActionTrigger : MonoBehaviour
{
	public bool deactivated;
	
	public int incomingTriggerID = 1;
	/// <summary>
	/// The default IDs 1, 2 and 3 differ, so what it sends to its own object is not picked up by
	/// itself again.
	/// </summary>
	public int outgoingTriggerID_On = 2;
	public int outgoingTriggerID_Off = 3;
	public bool outgoingSignalIsOn = true;

	protected void SendTriggerOn ()
	{
		if (!deactivated) {
			string signal = outgoingSignalIsOn ? "TriggerOn" : "TriggerOff";
			// DontRequireReceiver avoids an error when no component on the object handles the
			// message.
			SendMessage (signal, outgoingTriggerID_On, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	protected void SendTriggerOff ()
	{
		if (!deactivated) {
			string signal = outgoingSignalIsOn ? "TriggerOn" : "TriggerOff";
			SendMessage (signal, outgoingTriggerID_Off, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void TriggerOn (int triggerID)
	{
		if (triggerID == incomingTriggerID && !deactivated) {
			SendTriggerOn ();
		}
	}
	
	public void TriggerOff (int triggerID)
	{
		if (triggerID == incomingTriggerID && !deactivated) {
			SendTriggerOff ();
		}
	}
}
