/*
 * Marks the first created hero essences with an arrow object and a longer evaporation time, and
 * pauses the game for the first of them. Removing any marked essence unpauses. After
 * numberOfEssencesToSpot essences it unsubscribes and sets Done.
 */
using UnityEngine;

public class CollectEssenceTutorial : SavableTutorial
{
	int essencesLeftToSpot;
	int essencesLeftToPause;
	
	public GameObject arrowTextPrefab;
	private Pauser pauser;
	
	public float overridenTimeToEvaporate = 10;
	public int numberOfEssencesToSpot = 2;
	public int numberOfEssencesToPause = 1;
	public Vector3 arrowOffset = Vector3.zero;
	public Vector3 arrowEulerAngles = Vector3.zero;
	public Vector3 arrowScale = Vector3.zero;
	
	protected override void Init ()
	{
		essencesLeftToSpot = numberOfEssencesToSpot;
		essencesLeftToPause = numberOfEssencesToPause;
		
		// With a count of zero or less nothing subscribes, and Done is never set here.
		if (essencesLeftToSpot > 0) {
			Managers.Objects.HeroEssenceManager.EssenceCreatedEvent += EssenceCreated;
		}
		
		pauser = GetComponentInChildren<Pauser>();
	}
	
	private void EssenceCreated (HeroEssence essence)
	{
		essence.OverrideTimeToEvaporateManually(overridenTimeToEvaporate);
		
		GameObject arrow = (GameObject) Instantiate(arrowTextPrefab);
		arrow.transform.parent = essence.transform;
		arrow.transform.localPosition = arrowOffset;
		arrow.transform.localEulerAngles = arrowEulerAngles;
		arrow.transform.localScale = arrowScale;
		
		essence.EssenceRemovedEvent += EssenceRemoved;
		
		// With the defaults of 2 and 1, the first essence pauses the game and is made noticeable,
		// while the second only gets an arrow.
		if (essencesLeftToPause > 0) {
			pauser.Paused = true;
			
			essencesLeftToPause --;
			essence.MakeNoticable();
		}
		
		essencesLeftToSpot --;
		if (essencesLeftToSpot <= 0) {
			Managers.Objects.HeroEssenceManager.EssenceCreatedEvent -= EssenceCreated;
			Done = true;
		}
	}	
	
	private void EssenceRemoved (HeroEssence essence)
	{
		essence.EssenceRemovedEvent -= EssenceRemoved;
		
		// Unpauses on removal of any marked essence, including ones that did not pause the game.
		pauser.Paused = false;
	}
}
