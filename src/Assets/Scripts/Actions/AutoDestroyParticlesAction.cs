/*
 * Destroys its own object after a delay that is chosen in Awake and armed by the on trigger, but
 * it does not destroy it at once. When the delay ends it stops emission on every ParticleEmitter
 * on the object and its children, waits particlesEmitStopTime seconds, and only then destroys the
 * object. Particles already in flight can therefore fade out. The off trigger does nothing.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyParticlesAction : AbstractAction
{
	public enum TIME_MODE
	{
		RANDOM,
		MAX
	}
	
	public TIME_MODE timeMode = TIME_MODE.MAX;
	public float timeBeforeDestroyMin = 5.0f;
	public float timeBeforeDestroyMax = 10.0f;
	public float particlesEmitStopTime = 2.0f;
	
	private float remainingTimeToDestroy;
	
	private Timer timer;
	
	private void Awake ()
	{
		timer = new Timer ();
		// The delay is drawn once here and kept, so every on trigger uses the same value.
		timer.Time = GetNewTimeToDestroy ();
		timer.AutoOff = true;
		timer.TimeIsUpEvent += DestroyMyself;
		timer.Active = false;
	}
	
	private void Update ()
	{
		timer.Update (Time.deltaTime);
	}
	
	private float GetNewTimeToDestroy ()
	{
		if (timeMode == TIME_MODE.RANDOM) {
			return Random.Range (timeBeforeDestroyMin, timeBeforeDestroyMax);
		}
		return timeBeforeDestroyMax;
	}
	
	protected override void DoTriggerOn ()
	{
		timer.Active = true;
	}
	
	protected override void DoTriggerOff ()
	{
	}

	private void DestroyMyself ()
	{
		StartCoroutine (DestroyMyselfCoroutine ());
	}

	private IEnumerator DestroyMyselfCoroutine ()
	{
		StopParticles (gameObject);
		// With the default of 2 seconds, emitted particles get two seconds to finish before the
		// object and its emitters are removed.
		yield return new WaitForSeconds (particlesEmitStopTime);
		Object.Destroy (gameObject);
	}

	private void StopParticles (GameObject target)
	{
		ParticleEmitter[] particlesEmitters = target.GetComponentsInChildren<ParticleEmitter> ();

		foreach (ParticleEmitter emitter in particlesEmitters) {
			emitter.emit = false;
		}
	}
}
