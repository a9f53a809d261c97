/*
 * Tweens the object's x and y scale with iTween between scaleDown and scaleUp. onIsUp picks the
 * target for the on trigger, and the off trigger goes the other way.
 */
using UnityEngine;

public class ScaleUpDownAction : AbstractAction
{
	public float scaleDown = 0.1f;
	public float scaleUp = 1.0f;
	public float speed = 1.0f;
	public bool onIsUp = true;

	public iTween.EaseType OnScaleEaseType = iTween.EaseType.easeOutBack;
	public iTween.EaseType OffScaleEaseType = iTween.EaseType.easeInBack;

	protected override void DoTriggerOn ()
	{
		float newScale = onIsUp ? scaleUp : scaleDown;

		// The duration is 1 / speed seconds, so speed 2 gives half a second. The z scale is not
		// changed.
		iTween.ScaleTo (gameObject, iTween.Hash ("x", newScale, "y", newScale, "time", 1 / speed, "easetype", OnScaleEaseType));
	}
	
	protected override void DoTriggerOff ()
	{
		float newScale = onIsUp ? scaleDown : scaleUp;

		iTween.ScaleTo (gameObject, iTween.Hash ("x", newScale, "y", newScale, "time", 1 / speed, "easetype", OffScaleEaseType));
	}
}
