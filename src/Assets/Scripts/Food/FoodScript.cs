/*
 * Holds a food item's nutritiousness and a flag that callers set and read to tell whether a dragon
 * has already chosen it.
 */
using UnityEngine;

public class FoodScript : MonoBehaviour
{
	private bool chosenByDragon;

	public float nutritiousness = 1f;

	private void Start()
	{
		this.chosenByDragon = false;
	}

	public bool IsChosenByAnyDragon()
	{
		return this.chosenByDragon;
	}

	public void SetChosenByAnyDragon(bool chosen)
	{
		this.chosenByDragon = chosen;
	}
}
