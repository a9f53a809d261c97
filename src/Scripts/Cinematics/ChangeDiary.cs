/*
 * After activation, waits diaryVisualDelay seconds, spawns diaryPrefab as the context's diary and
 * plays the diary-change sound. Deactivation cancels a pending spawn and, when autoRemoveDiary is
 * set, clears the diary.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ManualTrigger))]
public class ChangeDiary : AbstractCinematicsEvent {

	public float diaryVisualDelay;
	
	public GameObject diaryPrefab;
	
	public bool autoRemoveDiary=false;
	
	protected override void OnActiveMe (ICinematicsContext context)
	{
		StartCoroutine(OnActiveMeCoroutine(context));
	}
	
	private IEnumerator OnActiveMeCoroutine (ICinematicsContext context) {
		yield return new WaitForSeconds(diaryVisualDelay);
		GameObject go = (GameObject) Instantiate(diaryPrefab);
		context.Diary = go;
		AudioMapManager.GetInstance().dairyChange.Play();
	}

	protected override void OnDeactiveMe (ICinematicsContext context)
	{
		// Cancels the delayed spawn if it has not run yet, so no diary appears after deactivation.
		StopAllCoroutines();
		if (autoRemoveDiary) {
			context.Diary = null;
		}
	}
}
