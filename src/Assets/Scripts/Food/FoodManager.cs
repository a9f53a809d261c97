/*
 * Tracks loose food items in activeFoods and the food racks found under the Racks object.
 * CreateFoodFromRack and CreateFoodFromChef fly an item along a two-point iTween path and register
 * it only after the flight ends. DestroyFood unregisters it at once and removes the object after a
 * delay, optionally leaving a bone. Listener GameObjects hear about creation and disappearance
 * through SendMessage, while rack additions and food count changes go out through the
 * FoodRacksChanged and FoodCountChanged events. Shop upgrades swap the shared food prefab, and the
 * price helpers weigh the racks' refill cost against the player's money.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FoodManager : MonoBehaviour
{
	public delegate void FoodRackChangeHandler(int foodRacksCount);

	public delegate void FoodCountChangedHandler();

	/// <summary>
	/// Built lazily by FindAndFillFoodRacks on first use, then kept in step by RegisterFoodRack and
	/// UnregisterFoodRack.
	/// </summary>
	private IList<GameObject> foodRacks;

	/// <summary>
	/// Holds only food that has finished its flight and not yet been handed to DestroyFood.
	/// </summary>
	private IList<GameObject> activeFoods = new List<GameObject>();

	private int foodPrice = 2;

	private IList<GameObject> listeners = new List<GameObject>();

	public int FoodPrice
	{
		get
		{
			return this.foodPrice;
		}
	}

	public event FoodManager.FoodRackChangeHandler FoodRacksChanged;

	public event FoodManager.FoodCountChangedHandler FoodCountChanged;

	private void Start()
	{
		Managers.Player.Food2Upgraded += new PlayerManager.ShopUpgradeHandler(this.RefreshLevel);
		Managers.Player.Food3Upgraded += new PlayerManager.ShopUpgradeHandler(this.RefreshLevel);
		this.RefreshLevel();
	}

	/// <summary>
	/// The highest bought level wins: with both upgrades owned, the level 3 prefab is used.
	/// </summary>
	private void RefreshLevel()
	{
		if (Managers.Player.Food3Upgrade)
		{
			Managers.Prefabs.foodPrefab = Managers.Prefabs.foodPrefabLvl3;
		}
		else if (Managers.Player.Food2Upgrade)
		{
			Managers.Prefabs.foodPrefab = Managers.Prefabs.foodPrefabLvl2;
		}
		else
		{
			Managers.Prefabs.foodPrefab = Managers.Prefabs.foodPrefabLvl1;
		}
	}

	/// <summary>
	/// Matches the rack event's signature but drops the count, so FoodCountChanged subscribers must
	/// ask GetOverallFoodCount themselves.
	/// </summary>
	private void TriggerFoodCountChanged(int foodRackCount)
	{
		if (this.FoodCountChanged != null)
		{
			this.FoodCountChanged();
		}
	}

	/// <summary>
	/// Duplicates are ignored, so each listener gets one message per event.
	/// </summary>
	public void AddListener(GameObject listener)
	{
		if (!this.listeners.Contains(listener))
		{
			this.listeners.Add(listener);
		}
	}

	public void RemoveListener(GameObject listener)
	{
		this.listeners.Remove(listener);
	}

	public void ClearListeners()
	{
		this.listeners.Clear();
	}

	private void TriggerFoodCreated()
	{
		foreach (GameObject listener in this.listeners)
		{
			listener.SendMessage("FoodCreated", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void TriggerFoodVanished(FoodScript food)
	{
		foreach (GameObject listener in this.listeners)
		{
			listener.SendMessage("FoodVanished", food, SendMessageOptions.DontRequireReceiver);
		}
	}

	public int GetFoodPrice()
	{
		return this.foodPrice;
	}

	public bool HasAnyFood()
	{
		return this.GetNotEmptyFoodRack() != null;
	}

	/// <summary>
	/// Does nothing when every rack is empty; the item comes from the first non-empty rack in list
	/// order.
	/// </summary>
	public void CreateFoodFromRack(Vector3 position)
	{
		GameObject notEmptyFoodRack = this.GetNotEmptyFoodRack();
		if (notEmptyFoodRack != null)
		{
			GameObject food = notEmptyFoodRack.GetComponent<FoodRack>().GetFood();
			base.StartCoroutine(this.AddFood(food, position, 0.3f));
		}
	}

	public void CreateFoodFromChef(GameObject food, Vector3 targetPosition)
	{
		base.StartCoroutine(this.AddFood(food, targetPosition, 0.7f));
	}

	private IEnumerator AddFood(GameObject food, Vector3 targetPosition, float time)
	{
		// The item rises 3 units above its start before flying to the target, giving the flight an
		// arc.
		Vector3[] path = new Vector3[]
		{
			food.transform.position + new Vector3(0f, 3f, 0f),
			targetPosition
		};
		iTween.MoveTo(food, iTween.Hash(new object[]
		{
			"path",
			path,
			"time",
			time,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.RotateTo(food, new Vector3(30f, 0f, 0f), time);
		Vector3 pos = food.transform.position;
		// The particles are spawned 1 unit along z from the food and parented to it, so they
		// follow the flight.
		pos.z += 1f;
		GameObject particles = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.foodParticles, pos, Quaternion.identity);
		particles.transform.parent = food.transform;
		Managers.Audio.Food.Play();
		yield return new WaitForSeconds(time);
		food.transform.parent = Managers.Objects.SweepingFloor.transform;
		particles.particleEmitter.emit = false;
		food.animation.Play();
		// The item becomes visible to the closest-food queries only here, after the delay, so food
		// still in the air is never chosen.
		this.activeFoods.Add(food);
		// Clearing every chosen flag lets all food be picked again once new food appears.
		this.ResetAllChosenFoods();
		this.TriggerFoodCreated();
		yield break;
	}

	private IEnumerator AddFoodToRack(GameObject food, FoodRack rack, float time)
	{
		Vector3 targetPosition = rack.transform.position;
		Vector3[] path = new Vector3[]
		{
			food.transform.position + new Vector3(0f, 3f, 0f),
			targetPosition
		};
		iTween.MoveTo(food, iTween.Hash(new object[]
		{
			"path",
			path,
			"time",
			time,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.RotateTo(food, new Vector3(30f, 0f, 0f), time);
		iTween.ScaleTo(food, new Vector3(0.1f, 0.1f, 0.1f), time);
		Vector3 pos = food.transform.position;
		pos.z += 1f;
		GameObject particles = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.foodParticles, pos, Quaternion.identity);
		particles.transform.parent = food.transform;
		// The rack count rises as soon as the flight starts, so count queries include this item
		// before it lands.
		rack.AddFoods(1);
		yield return new WaitForSeconds(time);
		particles.particleEmitter.emit = false;
		// The extra half second after particle emission stops lets the remaining particles play
		// out before the food is destroyed.
		UnityEngine.Object.Destroy(food, 0.5f);
		yield break;
	}

	public void AddFoodToNonFullRack(GameObject food)
	{
		GameObject notFullFoodRack = this.GetNotFullFoodRack();
		if (notFullFoodRack != null)
		{
			FoodRack rack = notFullFoodRack.GetComponent<FoodRack>();
			base.StartCoroutine(this.AddFoodToRack(food, rack, 0.7f));
		}
		else
		{
			Debug.LogError("No non-full rack exists!");
		}
	}

	public void DestroyFood(GameObject food, float visualDelay, bool makeBone)
	{
		base.StartCoroutine(this.DestroyFoodCoroutine(food, visualDelay, makeBone));
	}

	private IEnumerator DestroyFoodCoroutine(GameObject food, float visualDelay, bool makeBone)
	{
		// The removal and the listener message run before the first yield, so they take effect at
		// once inside StartCoroutine; only the bone and the destroy wait for visualDelay.
		this.activeFoods.Remove(food);
		FoodScript foodScript = food.GetComponent<FoodScript>();
		this.TriggerFoodVanished(foodScript);
		yield return new WaitForSeconds(visualDelay);
		// The food may already have been destroyed during the delay, so the bone needs a live
		// object for its position.
		if (makeBone && food != null)
		{
			GameObject bone = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.bonePrefab);
			bone.transform.position = food.transform.position;
		}
		UnityEngine.Object.Destroy(food);
		yield break;
	}

	public bool ContainsFood()
	{
		return this.activeFoods.Count > 0;
	}

	/// <summary>
	/// Starts from a best distance of 999999, so food farther away than that is never returned.
	/// Returns null when every active food is already chosen.
	/// </summary>
	private GameObject GetClosestNonChosenFood(Vector3 myPosition)
	{
		GameObject result = null;
		float closestDistance = 999999f;
		foreach (GameObject food in this.activeFoods)
		{
			FoodScript foodScript = food.GetComponent<FoodScript>();
			if (!foodScript.IsChosenByAnyDragon())
			{
				float distance = Vector3.Distance(myPosition, foodScript.transform.position);
				if (distance < closestDistance)
				{
					result = foodScript.gameObject;
					closestDistance = distance;
				}
			}
		}
		return result;
	}

	private GameObject GetClosestFood(Vector3 myPosition)
	{
		GameObject result = null;
		float closestDistance = 999999f;
		foreach (GameObject food in this.activeFoods)
		{
			FoodScript foodScript = food.GetComponent<FoodScript>();
			float distance = Vector3.Distance(myPosition, foodScript.transform.position);
			if (distance < closestDistance)
			{
				result = foodScript.gameObject;
				closestDistance = distance;
			}
		}
		return result;
	}

	/// <summary>
	/// Prefers unchosen food. When all food is chosen it falls back to the nearest one overall, so
	/// a caller gets null only when no active food exists.
	/// </summary>
	public GameObject GetClosestNonChosenFoodFirst(Vector3 myPosition)
	{
		if (!this.ContainsFood())
		{
			return null;
		}
		GameObject food = this.GetClosestNonChosenFood(myPosition);
		if (food == null)
		{
			food = this.GetClosestFood(myPosition);
		}
		return food;
	}

	private void ResetAllChosenFoods()
	{
		foreach (GameObject food in this.activeFoods)
		{
			FoodScript foodScript = food.GetComponent<FoodScript>();
			foodScript.SetChosenByAnyDragon(false);
		}
	}

	/// <summary>
	/// The loop ends because each DestroyFood call removes activeFoods[0] synchronously before the
	/// coroutine first yields.
	/// </summary>
	public void Clear()
	{
		while (this.ContainsFood())
		{
			this.DestroyFood(this.activeFoods[0], 0f, false);
		}
	}

	/// <summary>
	/// Rebuilds the rack list from the scene before asking each rack to restore itself.
	/// </summary>
	public void Restore()
	{
		this.FindAndFillFoodRacks();
		foreach (GameObject foodRack in this.GetAllFoodRacks())
		{
			foodRack.GetComponent<FoodRack>().Restore();
		}
	}

	public IList<GameObject> GetAllFoodRacks()
	{
		if (this.foodRacks == null)
		{
			this.FindAndFillFoodRacks();
		}
		return this.foodRacks;
	}

	/// <summary>
	/// The local position is saved before reparenting and written back after it, so the rack keeps
	/// its offset under the Racks object.
	/// </summary>
	public void RegisterFoodRack(GameObject foodRack)
	{
		if (this.foodRacks == null)
		{
			this.FindAndFillFoodRacks();
		}
		this.foodRacks.Add(foodRack);
		Vector3 localPosition = foodRack.transform.localPosition;
		foodRack.transform.parent = Managers.Objects.Racks.transform;
		foodRack.transform.localPosition = localPosition;
		foodRack.GetComponent<FoodRack>().FoodRackCountChanged += new FoodRack.FoodRackCountChangedHandler(this.TriggerFoodCountChanged);
		this.FoodRacksChanged(this.foodRacks.Count);
	}

	/// <summary>
	/// Does nothing if the list was never built.
	/// </summary>
	public void UnregisterFoodRack(GameObject foodRack)
	{
		if (this.foodRacks != null)
		{
			this.foodRacks.Remove(foodRack);
			foodRack.transform.parent = null;
			foodRack.GetComponent<FoodRack>().FoodRackCountChanged -= new FoodRack.FoodRackCountChangedHandler(this.TriggerFoodCountChanged);
			this.FoodRacksChanged(this.foodRacks.Count);
		}
	}

	/// <summary>
	/// Replaces the list and subscribes each rack found. Calling it again subscribes racks that are
	/// still present a second time.
	/// </summary>
	private void FindAndFillFoodRacks()
	{
		this.foodRacks = new List<GameObject>();
		FoodRack[] racks = Managers.Objects.Racks.GetComponentsInChildren<FoodRack>();
		foreach (FoodRack foodRack in racks)
		{
			this.foodRacks.Add(foodRack.gameObject);
			foodRack.FoodRackCountChanged += new FoodRack.FoodRackCountChangedHandler(this.TriggerFoodCountChanged);
		}
		if (this.FoodRacksChanged != null)
		{
			this.FoodRacksChanged(this.foodRacks.Count);
		}
	}

	/// <summary>
	/// Returns the first match in list order, or null if every rack is empty.
	/// </summary>
	private GameObject GetNotEmptyFoodRack()
	{
		foreach (GameObject foodRack in this.GetAllFoodRacks())
		{
			if (!foodRack.GetComponent<FoodRack>().IsEmpty())
			{
				return foodRack;
			}
		}
		return null;
	}

	public GameObject GetNotFullFoodRack()
	{
		foreach (GameObject foodRack in this.GetAllFoodRacks())
		{
			if (!foodRack.GetComponent<FoodRack>().IsFull())
			{
				return foodRack;
			}
		}
		return null;
	}

	public int GetOverallFoodCount()
	{
		int foodCount = 0;
		foreach (GameObject foodRack in this.GetAllFoodRacks())
		{
			foodCount += foodRack.GetComponent<FoodRack>().FoodCount;
		}
		return foodCount;
	}

	public int GetOverallFoodRacksCapacity()
	{
		int capacity = 0;
		foreach (GameObject foodRack in this.GetAllFoodRacks())
		{
			capacity += foodRack.GetComponent<FoodRack>().Capacity;
		}
		return capacity;
	}

	/// <summary>
	/// Each rack costs 50 more than the one before: with 3 racks owned, the next one costs 150.
	/// </summary>
	public int GetNextFoodRackPrice()
	{
		return this.GetAllFoodRacks().Count * 50;
	}

	/// <summary>
	/// Returns the full refill cost when it is affordable. Otherwise it rounds the money down to
	/// whole food items; for example, with a full cost of 30, money of 17 and a price of 2, it
	/// returns 8 × 2 = 16.
	/// </summary>
	public int GetPriceToFillAll()
	{
		int priceToFullFillAll = this.GetPriceToFullFillAll();
		if (priceToFullFillAll <= Managers.Player.Money)
		{
			return priceToFullFillAll;
		}
		int maxFoodWeCanAfford = Managers.Player.Money / this.FoodPrice;
		return maxFoodWeCanAfford * this.FoodPrice;
	}

	private int GetPriceToFullFillAll()
	{
		int price = 0;
		foreach (GameObject foodRack in this.GetAllFoodRacks())
		{
			price += foodRack.GetComponent<FoodRack>().GetPriceToFullFill();
		}
		return price;
	}
}
