/*
 * Lets a gremlin gather gems. A repeating timer, advanced in Update, looks for the nearest gem
 * under the sweeping floor. Once a gem is chosen, the timer stops and the other components on the
 * object are told through SendMessage. The gremlin listens to that gem's pick-up events, so if
 * something else takes the gem first it picks another or gives up. GemReached and then
 * ChestReached follow: the first lifts the gem and picks a chest that is not full, the second
 * drops the gem into it and starts the next search.
 */
using System.Collections;
using UnityEngine;

public class GremlinGemGatherScript : MonoBehaviour {

	public float checkForGemTime = 2f;

	/// <summary>
	/// Fires CheckGemTimed while Active; it is switched off when a gem is chosen and on again by
	/// NoGathering or WokenUp.
	/// </summary>
	private Timer checkForGemTimer;
	private GemScript chosenGem;
	private GameObject chosenChest;

	void Awake() {
		checkForGemTimer = new Timer();
		// The interval is copied once here, so changing checkForGemTime after Awake does not
		// change it.
		checkForGemTimer.Time = checkForGemTime;
		checkForGemTimer.AutoOff = false;
		checkForGemTimer.TimeIsUpEvent += CheckGemTimed;

		checkForGemTimer.Active = true;
	}

	void Update() {
		checkForGemTimer.Update(Time.deltaTime);
	}

	public void WokenUp() {
		// The subscriptions are dropped first so a gem left behind cannot call back into this
		// gremlin after the reset.
		if(chosenGem != null) {
			chosenGem.GetComponent<GemPickUp>().GemPickedUp -= GemPickedBeforeMe;
			chosenGem.GetComponent<GemPickUp>().GremlinLiftedUp -= GemPickedBeforeMe;
		}
		chosenGem = null;
		chosenChest = null;

		checkForGemTimer.Active = true;
	}

	private void CheckGemTimed() {
		CheckGem();
	}

	private bool CheckGem() {
		GemScript gem = GetClosestGem();
		if(gem != null) {
			GemChosen(gem);
			return true;
		}

		return false;
	}

	//получение ближайшего кристала
	private GemScript GetClosestGem() {
		// Linear scan of every gem under the floor that returns null when there are none; on a tie
		// the strict less-than keeps the first found, e.g. distances 3, 1, 1 give the second gem.
		GemScript closestGem = null;
		float closestDist = float.MaxValue;
		foreach(GemScript gem in Managers.Objects.SweepingFloor.GetComponentsInChildren<GemScript>()) {
			float dist = Vector3.Distance(transform.position, gem.transform.position);

			if(dist < closestDist) {
				closestDist = dist;
				closestGem = gem;
			}
		}

		return closestGem;
	}

	private void GemChosen(GemScript gem) {
		chosenGem = gem;
		// Both events lead to GemPickedBeforeMe, so a gem taken by anything else makes this
		// gremlin choose again.
		chosenGem.gameObject.GetComponent<GemPickUp>().GemPickedUp += GemPickedBeforeMe;
		chosenGem.gameObject.GetComponent<GemPickUp>().GremlinLiftedUp += GemPickedBeforeMe;

		checkForGemTimer.Active = false;

		SendMessage("GemChosenMessage", chosenGem);
	}

	private void GemPickedBeforeMe(GemPickUp gemPickUp) {
		// Unsubscribe from the lost gem before CheckGem may subscribe to a new one; if no gem is
		// left, gathering stops and the timer restarts.
		chosenGem.gameObject.GetComponent<GemPickUp>().GemPickedUp -= GemPickedBeforeMe;
		chosenGem.gameObject.GetComponent<GemPickUp>().GremlinLiftedUp -= GemPickedBeforeMe;

		if(!CheckGem()) {
			NoGathering();
		}
	}

	public void GemReached(float waitTime) {
		StartCoroutine(GemReachedCoroutine(waitTime));
	}

	private IEnumerator GemReachedCoroutine(float waitTime) {
		chosenChest = Managers.Objects.ChestManager.GetNotFullCaveChest();

		if(chosenChest != null && chosenGem != null) {

			// The handlers are removed before TriggerGremlinLiftedUp so this gremlin's own lift
			// does not reach GemPickedBeforeMe; parenting to the gremlin makes the gem follow it.
			chosenGem.transform.parent = transform;
			chosenGem.GetComponent<GemPickUp>().enabled = false;
			chosenGem.GetComponent<GemPickUp>().GemPickedUp -= GemPickedBeforeMe;
			chosenGem.GetComponent<GemPickUp>().GremlinLiftedUp -= GemPickedBeforeMe;
			chosenGem.GetComponent<GemPickUp>().TriggerGremlinLiftedUp();

			SendMessage("GemBeingPickedUp");
			yield return new WaitForSeconds(waitTime);

			// WokenUp or NoGathering can clear chosenGem during the wait; gathering then stops
			// instead of heading to the chest.
			if(chosenGem != null) {
				foreach(PackedSprite sprite in chosenGem.GetComponentsInChildren<PackedSprite>()) {
					sprite.Hide(true);
				}
				SendMessage("ChestChosenMessage", chosenChest);
			} else {
				NoGathering();
			}

		} else {
			NoGathering();
		}
	}

	private void NoGathering() {
		chosenChest = null;
		chosenGem = null;

		checkForGemTimer.Active = true;

		SendMessage("NoGatheringMessage");
	}

	public void ChestReached(float waitTime) {
		StartCoroutine(ChestReachedCoroutine(waitTime));
	}

	private IEnumerator ChestReachedCoroutine(float waitTime) {
		if(!chosenChest.GetComponent<Chest>().IsFull()) {
			SendMessage("GemBeingDropped");
			yield return new WaitForSeconds(waitTime);

			GemPickUp pickedUpGem = chosenGem.GetComponent<GemPickUp>();

			if(!chosenChest.GetComponent<Chest>().ShouldBeNextGemDisplayed()) {
				chosenGem.DisableRenderer(0f);
			}

			// Parenting to the chest takes the gem out of the sweeping floor, so the CheckGem call
			// below cannot choose it again.
			chosenGem.transform.parent = chosenChest.transform;
			chosenGem.transform.position = chosenChest.GetComponent<Area>().GetRandomPositionFromArea();

			foreach(PackedSprite sprite in chosenGem.GetComponentsInChildren<PackedSprite>()) {
				sprite.Hide(false);
			}

			chosenGem.animation.Play("gemScaleDown");
			pickedUpGem.enabled = false;
			pickedUpGem.GetComponent<GemScript>().DisableAnimation(1f);

			Managers.Objects.Achievements.GemsCollected++;

			pickedUpGem.TriggerPickedUp();
			Managers.Objects.ChestManager.TriggerGemCountChanged();

			// Look for the next gem at once; the floating +1 text is spawned whether or not one is
			// found.
			if(!CheckGem()) {
				NoGathering();
			}

			GameObject text = (GameObject)Instantiate(Managers.Prefabs.infoTextSmall, transform.position, Quaternion.identity);
			text.GetComponentInChildren<SpriteText>().Text = Languages.Instance.GetLocalizedString("+1gem");

		} else {
			// The chosen chest is full now, so the gem goes back on the floor where it can be
			// found again and the gremlin resets.
			ReleaseGemOnGround();
			NoGathering();

			GameObject text = (GameObject)Instantiate(Managers.Prefabs.infoTextSmall, transform.position, Quaternion.identity);
			text.GetComponentInChildren<SpriteText>().Text = Languages.Instance.GetLocalizedString("chestsFull");
		}
	}

	public void ReleaseGemOnGround() {
		// Reparenting to the sweeping floor puts the gem back where GetClosestGem searches, and
		// re-enabling GemPickUp lets it be picked up again.
		chosenGem.transform.parent = Managers.Objects.SweepingFloor.transform;
		chosenGem.transform.position = transform.position;
		chosenGem.GetComponent<GemPickUp>().enabled = true;

		foreach(PackedSprite sprite in chosenGem.GetComponentsInChildren<PackedSprite>()) {
			sprite.Hide(false);
		}

		chosenGem.animation.Play("gemScale");
	}
}
