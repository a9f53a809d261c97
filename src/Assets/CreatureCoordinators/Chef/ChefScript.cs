/*
 * Runs a purchasable chef that cooks on a timer. While food is not ready, Update counts down a
 * recharge time that depends on the shop level. When it runs out, the chef places food prefabs at
 * child anchors, plays the finish animation, starts particles, grows its collider, raises
 * ChefRecharged and fires its ManualTrigger. A click then hands each placed item to the food
 * manager, aimed at a random spot in the walking area, raises ChefDischarged and restarts cooking.
 * Start leaves the component disabled, so counting begins only after WakeUp. Shop upgrade events
 * re-run RefreshLevel.
 */
using UnityEngine;

[RequireComponent (typeof(ChefAnimator))]
public class ChefScript : MonoBehaviour {
	
	public Material chef1Material;
	public Material chef2Material;
	public Material chef3Material;
		
	public float rechardeTimeLvl1 = 30f;
	public float rechardeTimeLvl2 = 25f;
	public float rechardeTimeLvl3 = 20f;
	
	/// <summary>
	/// The default of 10 is never used for a countdown, because RefreshLevel in Start overwrites it
	/// before timeToRechared copies it.
	/// </summary>
	private float rechargeTime = 10f;
	private float timeToRechared;

	public bool recharged = false;

	private ChefAnimator animator;
	private ParticleEmitter emitter;
	private BoxCollider bCollider;
	
	private Transform foodPosition1;
	private Transform foodPosition2;
	private Transform foodPosition3;
	private Transform foodPosition4;
	private Transform foodPosition5;
	private Transform foodPosition6;
	private Transform foodPosition7;
	
	private ManualTrigger trigger;
	private bool sleeping = false;
		
	void Start () {
		animator = GetComponent<ChefAnimator>();
		emitter = GetComponentInChildren<ParticleEmitter>();
		trigger = GetComponent<ManualTrigger>();
		bCollider = GetComponent<BoxCollider>();
		foodPosition1 = transform.FindChild("FoodPosition1");
		foodPosition2 = transform.FindChild("FoodPosition2");
		foodPosition3 = transform.FindChild("FoodPosition3");
		foodPosition4 = transform.FindChild("FoodPosition4");
		foodPosition5 = transform.FindChild("FoodPosition5");
		foodPosition6 = transform.FindChild("FoodPosition6");
		foodPosition7 = transform.FindChild("FoodPosition7");
		Managers.Player.Chef2Upgraded += new PlayerManager.ShopUpgradeHandler(RefreshLevel);
		Managers.Player.Chef3Upgraded += new PlayerManager.ShopUpgradeHandler(RefreshLevel);
		RefreshLevel();
		// Copied after RefreshLevel, so the first cycle already uses the level time, e.g. 25
		// seconds with only the Chef2 upgrade.
		timeToRechared = rechargeTime;
		this.enabled = false;
	}
	
	/// <summary>
	/// Chef3 is checked first, so it wins when both upgrade flags are set. Only rechargeTime
	/// changes here, so a running countdown keeps its old length until it is next reset.
	/// </summary>
	private void RefreshLevel() {
		if (Managers.Player.Chef3Upgrade) {
			rechargeTime = rechardeTimeLvl3;
			foreach (SkinnedMeshRenderer r in GetComponentsInChildren<SkinnedMeshRenderer>()) {
				r.material = chef3Material;
			}
		} else if (Managers.Player.Chef2Upgrade) {
			rechargeTime = rechardeTimeLvl2;
			foreach (SkinnedMeshRenderer r in GetComponentsInChildren<SkinnedMeshRenderer>()) {
				r.material = chef2Material;
			}
		} else {
			rechargeTime = rechardeTimeLvl1;
			foreach (SkinnedMeshRenderer r in GetComponentsInChildren<SkinnedMeshRenderer>()) {
				r.material = chef1Material;
			}
		}
	}
	
	void Update () {
		if (!recharged) {
			timeToRechared -= Time.deltaTime;
			if (timeToRechared <= 0) {
				// Reset now, but Update stops counting while recharged is true, so the next
				// countdown effectively starts when OnMouseDown clears it.
				timeToRechared = rechargeTime;
				CreateReadyFood();
				animator.AnimFinishCooking();
				emitter.emit = true;
				recharged = true;
				MakeClickable();
				if (ChefRecharged != null) {
					ChefRecharged();
				}
				trigger.SendTriggerOnManually();
			}
		}
	}
	
	public void Restore() {
		transform.parent = Managers.Objects.Cave.transform;
		if (recharged)
			CreateReadyFood();
	}
	
	/// <summary>
	/// Anchors 1 to 3 always get food, 4 and 5 only with Chef2Upgrade, and 6 and 7 only with
	/// Chef3Upgrade. The flags are checked independently, e.g. Chef3 alone gives 5 items and both
	/// flags give 7.
	/// </summary>
	private void CreateReadyFood () {
		CreateReadyFood(foodPosition1);
		CreateReadyFood(foodPosition2);
		CreateReadyFood(foodPosition3);
		if (Managers.Player.Chef2Upgrade) {
			CreateReadyFood(foodPosition4);
			CreateReadyFood(foodPosition5);
		}
		if (Managers.Player.Chef3Upgrade) {
			CreateReadyFood(foodPosition6);
			CreateReadyFood(foodPosition7);
		}
	}
	
	/// <summary>
	/// Food sits at the anchor's local origin as its child, which is how SendFoodFromPosition later
	/// finds it.
	/// </summary>
	private void CreateReadyFood (Transform position) {
		GameObject food = (GameObject)Instantiate(Managers.Prefabs.foodPrefab);
		food.transform.parent = position;
		food.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Uses the same anchor and flag rules as CreateReadyFood.
	/// </summary>
	private void SendFood () {
		recharged = false;
		if (ChefDischarged != null) {
			ChefDischarged();
		}
		SendFoodFromPosition(foodPosition1);
		SendFoodFromPosition(foodPosition2);
		SendFoodFromPosition(foodPosition3);
		if (Managers.Player.Chef2Upgrade) {
			SendFoodFromPosition(foodPosition4);	
			SendFoodFromPosition(foodPosition5);	
		}
		if (Managers.Player.Chef3Upgrade) {
			SendFoodFromPosition(foodPosition6);	
			SendFoodFromPosition(foodPosition7);	
		}
	}
	
	private void SendFoodFromPosition (Transform foodPosition) {
		FoodScript f = foodPosition.gameObject.GetComponentInChildren<FoodScript>();
		// Unity's object truth test: an anchor without a FoodScript child is skipped.
		if (f) {
			Vector3 targetLocation = Managers.Objects.WalkingArea.GetComponent<Area>().GetRandomPositionFromArea();
			Managers.Food.CreateFoodFromChef(f.gameObject, targetLocation);
		}
	}
	
	void OnMouseDown () {
		// A sleeping chef can't be collected even when food is ready and the collider is large.
		if (recharged && !sleeping) {
			SendFood();
			animator.AnimCooking();
			emitter.emit = false;
			MakeNonClickable();
		}
	}
	
	public void Sleep() {
		this.enabled = false;
		sleeping = true;
		// The collider grows even when not recharged, but OnMouseDown still ignores clicks because
		// sleeping is set.
		MakeClickable();
		if (!recharged) {
			animator.AnimSleeping();
		}
	}
	
	public void WakeUp () {
		this.enabled = true;
		sleeping = false;
		if (!recharged) {
			animator.AnimWakeUpAndCooking();
			MakeNonClickable();
		}
	}
	
	/// <summary>
	/// Received by SendMessage from BuyableItem after a purchase, and turns off the shop's
	/// BuyChefButton control.
	/// </summary>
	void ItemBought () {
	 	((BuyChefButton)FindObjectOfType(typeof(BuyChefButton))).gameObject.GetComponent<UIButton>().controlIsEnabled = false;
	}
	
	/// <summary>
	/// Clears the registered chef and turns the buy button back on.
	/// </summary>
	void ItemSold() {
		Managers.Objects.Chef = null;
		UIButton b = ((BuyChefButton)FindObjectOfType(typeof(BuyChefButton))).gameObject.GetComponent<UIButton>();
		if (b != null) {
			b.controlIsEnabled = true;
		}
	}
	
	/// <summary>
	/// Clickability is switched by resizing the BoxCollider rather than disabling it; the 0.01 cube
	/// is too small to hit in practice.
	/// </summary>
	private void MakeClickable() {
		bCollider.size = new Vector3(3.8f, 2.34f, 3.5f);	
	}
	
	private void MakeNonClickable () {
		bCollider.size = new Vector3(0.01f, 0.01f, 0.01f);
	}
	
	public delegate void ChefHandler ();
	
	public event ChefHandler ChefRecharged;
	public event ChefHandler ChefDischarged;

}
