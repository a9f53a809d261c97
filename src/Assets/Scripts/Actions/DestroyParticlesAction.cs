/*
 * Destroys a target on the on or the off trigger, as destroyOnOn selects. First it stops emission
 * on every ParticleEmitter under the target and waits particlesEmitStopTime seconds, so live
 * particles can fade.
 */
using UnityEngine;
using System.Collections;

public class DestroyParticlesAction : AbstractAction
{
	public GameObject objectToDestroy;
	public bool destroyOnOn = true;
	public bool destroyMyself = true;
	public string childObjectNameToDestroy = string.Empty;
	public float particlesEmitStopTime = 2.0f;

	protected override void DoTriggerOn ()
	{
		if (destroyOnOn) {
			PerformDestruction ();
		}
	}
	
	protected override void DoTriggerOff ()
	{
		if (!destroyOnOn) {
			PerformDestruction ();
		}
	}

	private void PerformDestruction ()
	{
		StartCoroutine (PerformDestructionCoroutine ());
	}

	private IEnumerator PerformDestructionCoroutine ()
	{
		GameObject target = GetTarget ();
		StopParticles (target);
		// With the default of 2, existing particles get two seconds before the target is
		// destroyed.
		yield return new WaitForSeconds (particlesEmitStopTime);
		Object.Destroy (target);
	}

	private void StopParticles (GameObject target)
	{
		ParticleEmitter[] particlesEmitters = target.GetComponentsInChildren<ParticleEmitter> ();
		
		foreach (ParticleEmitter emitter in particlesEmitters) {
			emitter.emit = false;
		}
	}

	private GameObject GetTarget ()
	{
		// Precedence: destroyMyself wins over objectToDestroy, which wins over the child name.
		if (destroyMyself) {
			return gameObject;
		}
		
		if (objectToDestroy != null) {
			return objectToDestroy;
		}
		
		GameObject childToDestroy = transform.FindChild (childObjectNameToDestroy).gameObject;
		return childToDestroy;
	}
}
