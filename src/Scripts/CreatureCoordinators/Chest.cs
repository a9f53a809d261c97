/*
 * Tracks gems held as child objects of a chest, counting them for capacity checks and type lookups
 * and limiting how many are rendered. Cave chests (jeweleryChest false) take their capacity and
 * visible model from the player's chest upgrades. In Start they also subscribe to upgrade and
 * day/night events, so they are clickable only at night. ItemBought and ItemSold register and
 * unregister the chest with ChestManager, and ItemSold and ItemBuyingCancelled detach the handlers
 * Start added.
 */
using UnityEngine;

public class Chest : MonoBehaviour {
	
	static int MAX_DISPLAYED_GEMS_IN_CAVE_CHEST =  20;
	static int MAX_DISPLAYED_GEMS_IN_JEWELERY_CHEST =  180;
	
	public bool jeweleryChest = false;
	
	/// <summary>
	/// Jewelery chests never call RefreshLevel, so they keep this value of 3.
	/// </summary>
	private int capacity = 3;
	public int Capacity {
		get {
			return capacity;
		}
	}
		
	public GameObject chestLvl1;
	public GameObject chestLvl2;
	public GameObject chestLvl3;
	
	public int capacityLvl1 = 40;
	public int capacityLvl2 = 50;
	public int capacityLvl3 = 60;
	
	void Start() {
		if (!jeweleryChest) {
			Managers.Player.Chest2Upgraded += new PlayerManager.ShopUpgradeHandler(RefreshLevel);
			Managers.Player.Chest3Upgraded += new PlayerManager.ShopUpgradeHandler(RefreshLevel);
			RefreshLevel();
			Managers.Objects.CaveGameManager.NightStarted += new CaveGameManager.DayNightHandler(MakeClickable);
			Managers.Objects.CaveGameManager.DayStarted += new CaveGameManager.DayNightHandler(MakeNonClickable);
		}
	}
	
	private void RefreshLevel () {
		// Level 3 is checked first, so it wins if both upgrade flags are set; each branch leaves
		// exactly one model active.
		if (Managers.Player.Chest3Upgrade) {
			capacity = capacityLvl3;
			chestLvl1.SetActiveRecursively(false);
			chestLvl2.SetActiveRecursively(false);
			chestLvl3.SetActiveRecursively(true);
		} else if (Managers.Player.Chest2Upgrade) {
			capacity = capacityLvl2;
			chestLvl1.SetActiveRecursively(false);
			chestLvl2.SetActiveRecursively(true);
			chestLvl3.SetActiveRecursively(false);
		} else {
			capacity = capacityLvl1;
			chestLvl1.SetActiveRecursively(true);
			chestLvl2.SetActiveRecursively(false);
			chestLvl3.SetActiveRecursively(false);
		}
	}
	
	public void Restore() {
		foreach (GemScript gem in GetAllGems()) {
			gem.gameObject.GetComponent<GemPickUp>().enabled = false;
			gem.animation.Play("gemScaleDown");
		}
	}
	
	public bool IsFull() {
		// A negative capacity means unlimited: the chest never reports full.
		if (capacity < 0) {
			return false;
		}
		// For example, with capacityLvl2 = 50 the chest becomes full once it holds its 50th gem.
		return GetNumberOfGemsInChest() >= capacity;
	}
	
	public GemScript[] GetAllGems() {
		return gameObject.GetComponentsInChildren<GemScript>();
	}
	
	public int GetNumberOfGemsInChest () {
		return GetAllGems().Length;
	}
	
	public bool ShouldBeNextGemDisplayed () {
		int maxDisplayedGems = jeweleryChest ? MAX_DISPLAYED_GEMS_IN_JEWELERY_CHEST : MAX_DISPLAYED_GEMS_IN_CAVE_CHEST;
		// For example, a cave chest holding 19 gems shows the next one, but at 20 it does not;
		// this caps rendering, not capacity.
		return (GetNumberOfGemsInChest() < maxDisplayedGems);
	}
	
	public void RefreshGemsVisibility() {
		int maxDisplayedGems = jeweleryChest ? MAX_DISPLAYED_GEMS_IN_JEWELERY_CHEST : MAX_DISPLAYED_GEMS_IN_CAVE_CHEST;
		int gemNumber = 0;
		// Gems past the display limit, in child order, have their renderers turned off but are
		// still counted as held.
		foreach (GemScript gem in GetAllGems()) {
			if (gemNumber < maxDisplayedGems) {
				gem.EnableRenderer(0f);
				gemNumber ++;
			} else {
				gem.DisableRenderer(0f);
			}
		}
	}
	
	public GemScript GetGemOfType(GEM_TYPE type) {
		foreach (GemScript gem in GetAllGems()) {
			if (gem.type == type) {
				return gem;
			}
		}
		return null;
	}
	
	public bool ExistsGemOfType(GEM_TYPE type) {
		return GetGemOfType(type) != null;
	}
	
	public int GetNumberOfGemOfType(GEM_TYPE type) {
		int count = 0;
		foreach (GemScript gem in GetAllGems()) {
			if (gem.type == type) {
				count ++;
			}
		}
		return count;
	}
	
	public void MakeNonClickable () {
		// The collider is kept but shrunk to a tiny box rather than disabled; MakeClickable
		// restores its full size.
		gameObject.GetComponent<BoxCollider>().size = new Vector3(0.01f, 0.01f, 0.01f);
	}
	
	public void MakeClickable () {
		gameObject.GetComponent<BoxCollider>().size = new Vector3(1.91f, 1.29f, 3.5f);
	}
	
	void ItemBought () {
		Managers.Objects.ChestManager.RegisterCaveChest(gameObject);
	}
	
	void ItemBuyingCancelled() {
		// Removing with new delegate instances works because delegates with the same target and
		// method compare equal.
		Managers.Player.Chest2Upgraded -= new PlayerManager.ShopUpgradeHandler(RefreshLevel);
		Managers.Player.Chest3Upgraded -= new PlayerManager.ShopUpgradeHandler(RefreshLevel);
		Managers.Objects.CaveGameManager.NightStarted -= new CaveGameManager.DayNightHandler(MakeClickable);
		Managers.Objects.CaveGameManager.DayStarted -= new CaveGameManager.DayNightHandler(MakeNonClickable);
	}
	
	void ItemSold () {
		Managers.Objects.ChestManager.UnregisterCaveChest(gameObject);
		ItemBuyingCancelled();
	}
	
}
