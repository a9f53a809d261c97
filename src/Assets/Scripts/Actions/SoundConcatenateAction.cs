/*
 * On the on trigger, plays clips from sounds one after another through a single AudioSource. Each
 * coroutine waits the length of the current clip before starting the next. PLAY_TYPE selects one
 * of four modes: every clip in order; every clip once in random order; a fixed number of random
 * picks; or a random number of random picks. Random picks may repeat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundConcatenateAction : AbstractAction
{
	public enum PLAY_TYPE
	{
		ALL_IN_ORDER,
		ALL_RANDOM,
		RANDOM_ORDER_FIXED_NUMBER,
		RANDOM_ORDER_RANDOM_NUMBER
	}

	public PLAY_TYPE type;
	public AudioClip[] sounds;

	public int numberFixed;
	public int numberMin;
	public int numberMax;

	public AudioSource audioSource;

	protected override void DoTriggerOn ()
	{
		if (type == PLAY_TYPE.ALL_IN_ORDER) {
			StartPlayingAllInOrder ();
		} else if (type == PLAY_TYPE.ALL_RANDOM) {
			StartPlayingAllRandom ();
		} else if (type == PLAY_TYPE.RANDOM_ORDER_FIXED_NUMBER) {
			StartPlayingRandomSounds (numberFixed);
		} else if (type == PLAY_TYPE.RANDOM_ORDER_RANDOM_NUMBER) {
			// The integer Random.Range excludes its maximum, hence the + 1. For example, min 2 and
			// max 4 yields 2, 3 or 4 clips.
			StartPlayingRandomSounds (Random.Range (numberMin, numberMax + 1));
		}
	}
	
	protected override void DoTriggerOff ()
	{
	}

	private void StartPlayingRandomSounds (int number)
	{
		StartCoroutine (StartPlayingRandomSoundsCoroutine (number));
	}

	private IEnumerator StartPlayingRandomSoundsCoroutine (int number)
	{
		for (int i = 0; i < number; i++) {
			// Each pick is independent of earlier ones.
			audioSource.clip = sounds [Random.Range (0, sounds.Length)];
			audioSource.Play ();
			yield return new WaitForSeconds (audioSource.clip.length);
		}
	}

	private void StartPlayingAllInOrder ()
	{
		StartCoroutine (StartPlayingAllInOrderCoroutine ());
	}

	private IEnumerator StartPlayingAllInOrderCoroutine ()
	{
		for (int i = 0; i < sounds.Length; i++) {
			audioSource.clip = sounds [i];
			audioSource.Play ();
			yield return new WaitForSeconds (audioSource.clip.length);
		}
	}

	private void StartPlayingAllRandom ()
	{
		StartCoroutine (StartPlayingAllRandomCoroutine ());
	}

	private IEnumerator StartPlayingAllRandomCoroutine ()
	{
		// Works on a copy so that played clips can be removed, which keeps any clip from playing
		// twice.
		IList<AudioClip> clips = new List<AudioClip> ();
		for (int i = 0; i < sounds.Length; i++) {
			clips.Add (sounds [i]);
		}

		while (clips.Count > 0) {
			// Index from 0 to Count - 1. With three clips left, it is 0, 1 or 2.
			int rHit = Random.Range (0, clips.Count);
			audioSource.clip = clips [rHit];
			audioSource.Play ();
			clips.RemoveAt (rHit);
			// A new on trigger during this wait starts another coroutine that uses the same
			// source.
			yield return new WaitForSeconds (audioSource.clip.length);
		}
	}
}
