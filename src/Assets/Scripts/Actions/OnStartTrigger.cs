/*
 * Sends an on trigger, an off trigger or both, once at startup.
 */
using UnityEngine;
using System.Collections;

public class OnStartTrigger : AbstractTrigger
{
	public bool sendOn = true;
	public bool sendOff;

	private void Start ()
	{
		StartCoroutine (SendTriggerCoroutine ());
	}

	private IEnumerator SendTriggerCoroutine ()
	{
		// Waits one frame, so the Start methods of other components run before the signals go out.
		yield return 0;
		if (sendOn) {
			SendTriggerOn ();
		}
		if (sendOff) {
			SendTriggerOff ();
		}
	}
}
