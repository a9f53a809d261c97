/*
 * Plays the named animation on a sprite on the on trigger. On the off trigger it reverts the
 * sprite to static if offRevertsToStatic is set.
 */
using UnityEngine;

public class SpriteAnimationAction : AbstractAction
{
	public string animationName;
	public SpriteBase spriteToAnim;
	public bool offRevertsToStatic = true;

	protected override void DoTriggerOn ()
	{
		spriteToAnim.PlayAnim (animationName);
	}
	
	protected override void DoTriggerOff ()
	{
		if (offRevertsToStatic) {
			spriteToAnim.RevertToStatic ();
		}
	}
}
