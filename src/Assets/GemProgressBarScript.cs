/*
 * Keeps a progress bar showing the collected gems over the capacity of all chests, recomputed
 * whenever the chest manager reports a gem count change.
 */
using UnityEngine;

public class GemProgressBarScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Managers.Objects.ChestManager.GemCountChanged += GemCountChanged;
	}
	
	private void GemCountChanged() {
		int capacity = Managers.Objects.ChestManager.GetOverallChestsCapacity();
		int gems = Managers.Objects.ChestManager.GetOverallCollectedGemCount();
		
		float value = ((float) gems ) / capacity;
		// Clamping caps overfilled totals at 1.
		value = Mathf.Clamp01(value);
		
		gameObject.GetComponent<UIProgressBar>().Value = value;
	}
}
