/*
 * Declares interfaces for the daily deal, flying food and cinematic systems, grouped by those
 * features.
 */
using UnityEngine;

#region Added for daily deal systems
public interface IHeroEssenceStrategy {
	void EssenceTaken();
	void EssenceLost(bool lastOne);
}

public interface IProductServingAI {
	void SetAvailableProducts(ProductInfo[] availableProducts);
	ProductInfo GetNextProduct(GEM_TYPE[] availableGems);
}

public interface IDailyDeal {
	bool CanBeUsed();
	void ApplyDeal(Product soldProduct);
	void Show(Vector3 position);
	void Reset();
}
#endregion

#region Added for flying food cinema
public interface IFoodManagerListener {
	void FoodCreated();
	void FoodVanished(FoodScript food);
}
#endregion

#region Added for cinematic system v2

public interface ICinematicsContext {
	GameObject Diary { get; set; }
	string Subtitles { get; set; }
}

/// <summary>
/// An event exposes a read-only Duration, and its OnActive, OnUpdate and OnDeactive calls all
/// receive the same shared context, through which events share the diary object and the subtitles.
/// </summary>
public interface ICinematicsEvent {
	float Duration {
		get;
	}
	
	void OnActive(ICinematicsContext context);
	void OnDeactive(ICinematicsContext context);
	void OnUpdate(float tpf, ICinematicsContext context);
}
#endregion
