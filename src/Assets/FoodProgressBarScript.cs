/*
 * Keeps a progress bar showing how full all food racks are together, recomputed as total foods
 * over total rack capacity on every food count change.
 */
using UnityEngine;

public class FoodProgressBarScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Managers.Food.FoodCountChanged += FoodCountChanged;
	}
	
	private void FoodCountChanged() {
		int capacity = Managers.Food.GetOverallFoodRacksCapacity();
		int foods = Managers.Food.GetOverallFoodCount();
		
		float value = ((float) foods ) / capacity;
		// Clamping keeps the bar in 0..1; for example, 12 foods with capacity 10 shows as 1.
		value = Mathf.Clamp01(value);
		
		gameObject.GetComponent<UIProgressBar>().Value = value;
	}
}
