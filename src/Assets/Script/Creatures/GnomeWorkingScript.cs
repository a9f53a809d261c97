/*
 * Holds the debris this gnome is assigned to and relays its lifecycle. RemoveDebris subscribes to
 * the debris events and asks the coordinator to run there; StartWork and StopWork report to the
 * debris and switch a sound loop; the removed or cancelled events unsubscribe, clear the debris
 * and report back by message. Engaged stays true while asleep, so WokenUp can send the gnome back.
 */
using UnityEngine;
using System.Collections;

public class GnomeWorkingScript : MonoBehaviour 
{
	private Debris debris;
	private float workingStrength = 1f;

	public AudioClip[] workingSounds;
	public bool randomWorkingSoundOrder = false;
	/// <summary>
	/// Starts at -1 so the first ordered pick is index 0.
	/// </summary>
	private int actualWorkingSoundIndex = -1;
	public float workingSoundDelay = 1f;
	private bool playing = false;
	

	public float WorkingStrength
	{
		get { return workingStrength; }
		set { workingStrength = value; }
	}

	public bool Engaged
	{
		get { return debris != null; }
	}

	public void RemoveDebris(Debris debris)
	{
		this.debris = debris;
		this.debris.DebrisRemoved += DebrisRemoved;
		this.debris.WorkCancelled += WorkCancelled;

		// message to creature coordinator
		SendMessage("WorkOnDebrisStartedMessage", this.debris);
	}

	public void WokenUp()
	{
		if (Engaged)
		{
			SendMessage("WorkOnDebrisResumedMessage", debris);
		}
	}

	public void StartWork()
	{
		if (debris != null)
		{
			debris.WorkStarted(WorkingStrength);
			StartPlayingWorking();
		}
	}

	public void StopWork()
	{
		if (debris != null)
		{
			debris.WorkStopped();
			StopPlayingWorking();
		}
	}

	private void DebrisRemoved()
	{
		StopPlayingWorking();

		FreeDebris();

		// send message that work is finished
		SendMessage("DebrisRemovedMessage");
	}

	private void WorkCancelled()
	{
		StartCoroutine(WorkCancelledCoroutine());
	}
	
	IEnumerator WorkCancelledCoroutine()
	{
		// wait a frame
		yield return 0;
		
		StopPlayingWorking();
		
		FreeDebris();
		
		SendMessage("DebrisWorkCancelledMessage");
	}

	private void FreeDebris()
	{
		// Needs debris set; both callers run only while subscribed to it.
		debris.DebrisRemoved -= DebrisRemoved;
		debris.WorkCancelled -= WorkCancelled;

		debris = null;
	}

	public void CancelWork()
	{
		if (debris!= null)
		{
			debris.CancelWork();
		}
	}

	public void StartPlayingWorking()
	{
		playing = true;

		StartCoroutine(StartPlayingWorkingCoroutine());
	}

	IEnumerator StartPlayingWorkingCoroutine()
	{
		// Each round plays the next clip, spawns particles at the debris and waits clip length
		// plus workingSoundDelay; clearing playing ends the loop only after the current wait.
		while (playing)
		{
			actualWorkingSoundIndex = GetNextWorkingSoundIndex();
			audio.clip = workingSounds[actualWorkingSoundIndex];
			audio.Play();
			
			Instantiate(Managers.Prefabs.impWorkingParticles, debris.transform.position, Quaternion.identity);

			yield return new WaitForSeconds(audio.clip.length + workingSoundDelay);
		}
	}

	public void StopPlayingWorking()
	{
		playing = false;
		audio.Stop();
	}

	private int GetNextWorkingSoundIndex()
	{
		if (randomWorkingSoundOrder)
		{
			return Random.Range(0, workingSounds.Length);
		}

		// With three clips the order runs 0, 1, 2, 0; random mode may repeat an index.
		int nextIndex = actualWorkingSoundIndex + 1;

		if (nextIndex >= workingSounds.Length)
		{
			nextIndex = 0;
		}

		return nextIndex;
	}
}
