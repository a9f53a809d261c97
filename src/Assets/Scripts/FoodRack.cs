/*
 * Food rack that shows its stock as food objects spaced evenly under a child FoodPoint and hands
 * them out one at a time. Each refill destroys all shown food, rebuilds count items and raises
 * FoodRackCountChanged, which GetFood also raises. Day and night events shrink and widen its
 * collider, and buying, cancelling and selling hook it into or out of the food manager.
 */
using UnityEngine;

public class FoodRack : MonoBehaviour {

	public int foodCount;
	private float[] foodPositions;
	private Transform foodPoint;

	public int capacity = 5;
	public float length = 3;

	private bool inited;

	private float zMin = 0.008f;
	private float zMax = -0.008f;

	public delegate void FoodRackCountChangedHandler(int count);
	public event FoodRackCountChangedHandler FoodRackCountChanged;

	public int Capacity {
		get {
			return capacity;
		}
	}
	public int FoodCount {
		get {
			return foodCount;
		}
		set {
			foodCount = value;
		}
	}

	void Start (){
		init();
	}

	/// <summary>
	/// Guarded by inited so Start, Restore and FillRackFull can all call it while the events are
	/// subscribed once.
	/// </summary>
	void init() {
		if(inited)
			return;
		foodPoint = transform.FindChild("FoodPoint");

		ComputeFoodPositions();

		Managers.Objects.CaveGameManager.NightStarted += MakeClickable;
		Managers.Objects.CaveGameManager.DayStarted += MakeNonClickable;
		
		inited = true;
	}
	
	public void Restore() {
		init();
		FillRackAt(FoodCount);
	}
	
	private void ComputeFoodPositions() {
		// initialize foodpositions array
		foodPositions = new float[Capacity];
		// Spreads Capacity slots evenly over length, centred on zero; with capacity 5 and length 3
		// the offset is 0.75, giving -1.5, -0.75, 0, 0.75, 1.5.
		float offset = length / (Capacity - 1);
		float start = - length/2;
		for(int i = 0; i < Capacity; i++)
			foodPositions[i] = start + i*offset;	
	}
	
	public void FillRackFull() {
		init();
		FillRackAt(Capacity);
	}
	
	public void AddFoods(int count) {
		FillRackAt(FoodCount + count);
	}
	
	private void FillRackAt(int count) {
		if(count > Capacity)
			Debug.LogError("Can't fill FoodRack. Capacity overflow.");
		
		ComputeFoodPositions();
		DestroyAllFood();
		
		for(int i = 0; i < count; i++)
			CreateFoodAtPosition(foodPositions[i], 0, GetZForFoodAtIndex(i));
		
		foodCount = count;
		if(FoodRackCountChanged != null)
			FoodRackCountChanged(FoodCount);
	}

	
	private void CreateFoodAtPosition(float x, float y, float z) {
		GameObject newObject = (GameObject) Instantiate(Managers.Prefabs.foodPrefab);
		newObject.transform.parent = foodPoint;
		newObject.transform.rotation = Quaternion.Euler(30, 0, -90);
		newObject.transform.localPosition = new Vector3(x, y, z);
	}
	
	private float GetZForFoodAtIndex(int index) {
		// Steps z linearly from zMin to zMax; with capacity 5 the step is -0.004, so index 4 gets
		// -0.008.
		float zDiapazon = zMax - zMin;
		float distance = zDiapazon / (Capacity - 1);
		
		return zMin + index * distance;
	}
	
	private void DestroyAllFood() {
		foreach(FoodScript food in GetAllFood())
			Destroy(food.gameObject);
	}
	
	public GameObject GetFood() {
		// Takes the child food at index FoodCount-1, detaches it from the rack and lowers the
		// count by one.
		FoodScript food = GetAllFood()[FoodCount-1];
		food.transform.parent = null;
		foodCount --;
		if(FoodRackCountChanged != null)
			FoodRackCountChanged(FoodCount);
		return food.gameObject;
	}

	
	private FoodScript[] GetAllFood() {
		return GetComponentsInChildren<FoodScript>();
	}
	
	public bool IsEmpty() {
		return FoodCount == 0;
	}

	public bool IsFull() {
		return FoodCount == Capacity;
	}
	
	public int GetPriceToFullFill() {
		return (Capacity - FoodCount) * Managers.Food.FoodPrice;
	}
	
	/// <summary>
	/// Returns the full refill cost if the player can pay it, else the cost of as many whole foods
	/// as money allows; with price 10 and 35 money that is 30.
	/// </summary>
	public int GetPriceToFill() {
		int priceToFullFill = GetPriceToFullFill();
		
		if(priceToFullFill <= Managers.Player.Money)
			return priceToFullFill;
		else {
			int maxFoodWeCanAfford = Managers.Player.Money / Managers.Food.FoodPrice;	
			return maxFoodWeCanAfford * Managers.Food.FoodPrice;
		}
	}
	
	public void MakeNonClickable() {
		GetComponent<BoxCollider>().size = new Vector3(0.01f, 0.01f, 0.01f);
	}

	public void MakeClickable() {
		GetComponent<BoxCollider>().size = new Vector3(2.7f, 0.9f, 3.5f);
	}
	
	void ItemBought() { 
		Managers.Food.RegisterFoodRack(gameObject);
		FillRackFull();
	}
	
	void ItemBuyingCancelled() { 
		Managers.Objects.CaveGameManager.NightStarted -= MakeClickable;
		Managers.Objects.CaveGameManager.DayStarted -= MakeNonClickable;
	}
	
	void ItemSold() { 
		Managers.Food.UnregisterFoodRack(gameObject);	
	}
}
