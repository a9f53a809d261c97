/*
 * During the first showInDays days, puts an arrow on each gem a dragon makes and removes it when
 * the gem is picked up or lifted by a gremlin. It subscribes to the gem event of every current
 * dragon and of dragons registered later. On the first day start past the limit, it unsubscribes
 * everything and marks itself Done. arrowTexts maps each gem to its arrow so the removal handlers
 * can find and destroy it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollectGemTutorial : SavableTutorial
{
	public GameObject arrowTextPrefab;
	
	public int showInDays = 1;

	public float delay = 7.5f;
	
	public int noDelayShowCount = 2;
	
	IDictionary<GameObject, GameObject> arrowTexts = new Dictionary<GameObject, GameObject>();
	
	public Vector3 arrowOffset = Vector3.zero;
	public Vector3 arrowEulerAngles = Vector3.zero;
	public Vector3 arrowScale = Vector3.zero;
	
	protected override void Init () {
		// With showInDays = 1, the tutorial enables on day 1 and stays off from day 2.
		if (Managers.Objects.DayCounter.Day <= showInDays) 
			EnableMe();
	}
	
	private void EnableMe() {
		Managers.Objects.CaveGameManager.DayStarted += CheckDayToDisable;
		
		// Dragons that already exist are hooked first. The registration events then catch dragons
		// added later.
		foreach (GameObject dragon in Managers.Objects.DragonManager.GetAllDragons())
   			HookToDragon(dragon);
		Managers.Objects.DragonManager.DragonRegistered += HookToDragon;
		Managers.Objects.DragonManager.DragonUnregistered += ReleaseDragon;
	}
	
	private void DisableMe() {
		foreach (GameObject dragon in Managers.Objects.DragonManager.GetAllDragons())
   			ReleaseDragon(dragon);
		Managers.Objects.CaveGameManager.DayStarted -= CheckDayToDisable;
		Managers.Objects.DragonManager.DragonRegistered -= HookToDragon;
		Managers.Objects.DragonManager.DragonUnregistered -= ReleaseDragon;
		
		Done = true;	
	}
	
	private void CheckDayToDisable() {
		if (Managers.Objects.DayCounter.Day > showInDays) 
			DisableMe();		
	}
	
	private void HookToDragon(GameObject dragon) {
		MakeGemScript makeGem = dragon.GetComponent<MakeGemScript>();
		makeGem.GemMade += GemMade;
	}
	
	private void ReleaseDragon(GameObject dragon) {
		MakeGemScript makeGem = dragon.GetComponent<MakeGemScript>();
		makeGem.GemMade -= GemMade;	
	}

	private void GemMade(GameObject gem)
	{
		// Gems made after the last tutorial day get no arrow, even if this handler is still
		// subscribed.
		if (Managers.Objects.DayCounter.Day > showInDays) return;			
		StartCoroutine(GemMadeCoroutine(gem));
	}
	
	private IEnumerator GemMadeCoroutine(GameObject gem)
	{
		// The first noDelayShowCount gems get an arrow at once. With 2, gems one and two show
		// immediately and later gems wait delay seconds (7.5).
		if (noDelayShowCount <= 0)
			yield return new WaitForSeconds(delay);
		else
			noDelayShowCount --;
		
		// After the wait, the gem may be gone or its pickup disabled. In that case no arrow is
		// made.
		if (gem != null && gem.GetComponent<GemPickUp>().enabled) {
			GameObject arrowText = (GameObject) Instantiate(arrowTextPrefab);
			arrowText.transform.parent = gem.transform;
			arrowText.transform.localPosition = arrowOffset;
			arrowText.transform.localEulerAngles = arrowEulerAngles;
			arrowText.transform.localScale = arrowScale;
			
			arrowTexts.Add(gem, arrowText);
			gem.GetComponent<GemPickUp>().GemPickedUp += RemoveArrow;
			gem.GetComponent<GemPickUp>().GremlinLiftedUp += RemoveArrow;
		}
	}
	
	private void RemoveArrow(GemPickUp gem)
	{
		GameObject arrowText;
		// Either event removes the arrow, so both handlers are unsubscribed. A gem without an
		// entry is ignored.
		if (arrowTexts.TryGetValue(gem.gameObject, out arrowText)) {
			arrowTexts.Remove(gem.gameObject);
			gem.GemPickedUp -= RemoveArrow;
			gem.GremlinLiftedUp -= RemoveArrow;
			Destroy(arrowText);
		}
	}
}
