/*
 * Passes on only the first numberOfOnSignalsToPass on signals and the first
 * numberOfOffSignalsToPass off signals, counted separately. With the defaults 1 and 0, one on
 * passes and no off does.
 */
using UnityEngine;

public class FirstXSignalsFilterTriggerAction : AbstractTriggerTransformingAction
{
	public int numberOfOnSignalsToPass = 1;
	public int numberOfOffSignalsToPass;

	private int alreadyPassedOn;
	private int alreadyPassedOff;

	protected override void DoTriggerOn ()
	{
		if (alreadyPassedOn < numberOfOnSignalsToPass) {
			alreadyPassedOn++;
			SendTriggerOn ();
		}
	}
	
	protected override void DoTriggerOff ()
	{
		if (alreadyPassedOff < numberOfOffSignalsToPass) {
			alreadyPassedOff++;
			SendTriggerOff ();
		}
	}
}
