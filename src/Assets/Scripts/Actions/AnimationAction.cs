/*
 * Plays an animation clip on the required Animation component at a set speed: clipOn for the on
 * trigger when playAtOn is set, and clipOff for the off trigger when playAtOff is set.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationAction : AbstractAction
{
	public bool playAtOn = true;
	public AnimationClip clipOn;
	public float animationSpeedOn = 1.0f;

	public bool playAtOff;
	public AnimationClip clipOff;
	public float animationSpeedOff = 1.0f;

	protected override void DoTriggerOn()
	{
		if (playAtOn) {
			animation.clip = clipOn;
			// The clip is registered under its own name, so the next line can look up its
			// animation state by that name and set the speed.
			animation.AddClip(clipOn, clipOn.name);
			animation[clipOn.name].speed = animationSpeedOn;
			animation.Play();
		}
	}

	protected override void DoTriggerOff()
	{
		if (playAtOff) {
			animation.clip = clipOff;
			animation.AddClip(clipOff, clipOff.name);
			animation[clipOff.name].speed = animationSpeedOff;
			animation.Play();
		}
	}
}
