/*
 * Sends the sprite on a local run from startPosition to endPosition whenever runTimer raises its
 * event, and lets a click make it stop and wave. Update feeds frame time into the timer. Run
 * resets the sprite's position and the wave flag, then starts an iTween move. A click pauses that
 * move, plays the wave animation and clip, marks the achievement and fires the manual trigger.
 * After wavingTime it resumes the move.
 */
using System.Collections;
using UnityEngine;

public class Worm : MonoBehaviour
{
	private void Awake()
	{
		this.sprite = base.GetComponent<PackedSprite>();
		this.trigger = base.GetComponent<ManualTrigger>();
		this.runTimer = new Timer();
		this.runTimer.Time = this.nextRunTime;
		this.runTimer.AutoOff = false;
		this.runTimer.TimeIsUpEvent += new Timer.TimeDelegate(this.Run);
		this.runTimer.Active = true;
	}

	private void Update()
	{
		this.runTimer.Update(Time.deltaTime);
	}

	public void OnClick()
	{
		// Both flags block a repeat wave: waving during the pause, and alreadyWaved until Run
		// clears it at the next run.
		if (!this.waving && !this.alreadyWaved)
		{
			this.Wave();
		}
	}

	private void Wave()
	{
		base.StartCoroutine(this.WaveCoroutine());
	}

	private IEnumerator WaveCoroutine()
	{
		this.alreadyWaved = true;
		this.waving = true;
		Managers.Objects.Achievements.WormFound = true;
		this.sprite.PlayAnim("wave");
		base.audio.clip = this.waveClip;
		base.audio.Play();
		iTween.Pause(base.gameObject);
		this.trigger.SendTriggerOnManually();
		yield return new WaitForSeconds(this.wavingTime);
		this.ContinueRun();
		yield break;
	}

	private void ContinueRun()
	{
		this.sprite.PlayAnim("run");
		iTween.Resume(base.gameObject);
		this.waving = false;
	}

	private void Run()
	{
		this.alreadyWaved = false;
		base.transform.localPosition = this.startPosition;
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"islocal",
			true,
			"position",
			this.endPosition,
			"time",
			this.runTime,
			"easetype",
			iTween.EaseType.easeInOutCubic
		}));
	}

	public AudioClip waveClip;

	public float wavingTime = 0.85f;

	public float runTime = 3f;

	public float nextRunTime = 30f;

	public Vector3 startPosition;

	public Vector3 endPosition;

	private PackedSprite sprite;

	private ManualTrigger trigger;

	private bool waving;

	private bool alreadyWaved;

	private Timer runTimer;
}
