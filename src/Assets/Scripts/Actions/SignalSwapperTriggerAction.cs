/*
 * Turns a sequence of one kind of incoming signal into alternating on and off outputs:
 * swapOnSignal chooses whether incoming on or off signals are used, and the other kind is ignored.
 */
using UnityEngine;

public class SignalSwapperTriggerAction : AbstractTriggerTransformingAction
{
	public bool swapFirst;
	public bool swapOnSignal = true;

	private bool nextSignalOn;

	private void Start ()
	{
		// With swapFirst the first output is the opposite of the signal listened for: swapOnSignal
		// true gives off first, false gives on first.
		if (swapOnSignal) {
			if (swapFirst) {
				nextSignalOn = false;
			} else {
				nextSignalOn = true;
			}
		} else {
			if (swapFirst) {
				nextSignalOn = true;
			} else {
				nextSignalOn = false;
			}
		}
	}

	protected override void DoTriggerOn ()
	{
		if (swapOnSignal) {
			if (nextSignalOn) {
				SendTriggerOn ();
			} else {
				SendTriggerOff ();
			}
			nextSignalOn = !nextSignalOn;
		}
	}
	
	protected override void DoTriggerOff ()
	{
		if (!swapOnSignal) {
			if (nextSignalOn) {
				SendTriggerOn ();
			} else {
				SendTriggerOff ();
			}
			nextSignalOn = !nextSignalOn;
		}
	}
}
