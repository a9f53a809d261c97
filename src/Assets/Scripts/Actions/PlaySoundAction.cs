/*
 * On the on trigger, plays either an AudioSource or clipToPlay as a one-shot at this object's
 * position. The AudioSource is either assigned or found once by object name and then kept.
 */
using UnityEngine;

public class PlaySoundAction : AbstractAction
{
	public bool playFromSource = true;

	public AudioSource sourceToPlay;
	public string sourceName = string.Empty;
	public AudioClip clipToPlay;

	protected override void DoTriggerOn ()
	{
		if (playFromSource) {
			if (sourceToPlay == null) {
				sourceToPlay = GameObject.Find (sourceName).audio;
			}
			sourceToPlay.Play ();
		} else {
			AudioSource.PlayClipAtPoint (clipToPlay, transform.position);
		}
	}
	
	protected override void DoTriggerOff ()
	{
	}
}
