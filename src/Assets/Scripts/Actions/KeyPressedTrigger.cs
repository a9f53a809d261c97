/*
 * Sends an on or an off trigger, chosen by sendOn, in the frame the key goes down.
 */
using UnityEngine;

public class KeyPressedTrigger : AbstractTrigger
{
	public string key = "f1";
	public bool sendOn = true;
	
	private void Update ()
	{
		if (Input.GetKeyDown (key)) {
			if (sendOn) {
				SendTriggerOn ();
			} else {
				SendTriggerOff ();
			}
		}
	}
}
