/*
 * Calls a named method on a chosen script after a delay through MonoBehaviour.Invoke, with
 * separate settings for on and off. By default only on invokes.
 */
using UnityEngine;

public class InvokeMethodAction : AbstractAction
{
	public bool OnInvoke = true;
	public MonoBehaviour OnScript;
	public string OnMethodName;
	public float OnDelay;

	public bool OffInvoke = false;
	public MonoBehaviour OffScript;
	public string OffMethodName;
	public float OffDelay;

	protected override void DoTriggerOn ()
	{
		if (OnInvoke) {
			OnScript.Invoke (OnMethodName, OnDelay);
		}
	}

	protected override void DoTriggerOff ()
	{
		if (OffInvoke) {
			OffScript.Invoke (OffMethodName, OffDelay);
		}
	}
}
