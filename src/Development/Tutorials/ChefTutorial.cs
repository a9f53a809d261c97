/*
 * Points an arrow at the chef during the day. Each day start subscribes to the chef's recharge and
 * discharge events. A recharge spawns the arrow under the chef, and a discharge removes it and
 * drops both subscriptions. Night start removes any arrow and, once Done is set, unregisters from
 * day and night events.
 */
using UnityEngine;

public class ChefTutorial : SavableTutorial
{
	public GameObject chefArrowPrefab;
	private GameObject arrow;
	
	public Vector3 arrowOffset = Vector3.zero;
	
	
	protected override void Init () {
		RegisterMe();
	}
	
	private void RegisterMe() {
		Managers.Objects.CaveGameManager.DayStarted += StartTutorial;
		Managers.Objects.CaveGameManager.NightStarted += StopTutorial;		
	}
	
	private void UnregisterMe() {
		Managers.Objects.CaveGameManager.DayStarted -= StartTutorial;
		Managers.Objects.CaveGameManager.NightStarted -= StopTutorial;		
	}
	
	private void StartTutorial() {
		ChefScript chef = Managers.Objects.Chef;
		if (chef != null)
		{
			chef.ChefRecharged += SpotChef;
			chef.ChefDischarged += ChefDischarged;
            // Done is set as soon as a chef is found, so the next night start unregisters and
            // later days no longer start the tutorial.
            Done = true;
		}
	}
	
	private void SpotChef () {
		GameObject chef = Managers.Objects.Chef.gameObject;
		
		arrow = (GameObject) Instantiate(chefArrowPrefab);
		arrow.transform.parent = chef.transform;
		arrow.transform.localPosition = arrowOffset;
	}	

	private void ChefDischarged ()
	{
		RemoveArrow();
		
		ChefScript chef = Managers.Objects.Chef;
		chef.ChefRecharged -= SpotChef;
		chef.ChefDischarged -= ChefDischarged;
	}
	
	private void RemoveArrow() {
		if (arrow != null)
			Destroy(arrow);
	}
	
	private void StopTutorial() {
		RemoveArrow();
		
		if (Done)
			UnregisterMe();
	}
}
