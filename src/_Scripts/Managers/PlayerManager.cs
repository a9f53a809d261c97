/*
 * Holds the player's money, essences, unlock and upgrade flags and cave population, and announces
 * changes through C# events that other code subscribes to. Money, product count and unlock flags
 * live in this component's fields, while essences and the upgrade flags are read and written
 * through SaveDataContainer.Instance. The money and essence setters pass old and new values to
 * listeners on every assignment, whereas upgrade and shop events fire only on a false-to-true
 * change. Unlock setters instead call Managers.Gui to refresh the matching tab. Cave population is
 * counted from nests, or taken from a stored snapshot while edit mode is on.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
	public delegate void MoneyChangedHandler(int oldValue, int newValue);
	public event MoneyChangedHandler MoneyChanged;

	public delegate void EssencesChangedHandler(int oldValue, int newValue);
	public event EssencesChangedHandler EssencesChanged;

	public delegate void ProductsAvailableChangedHandler();
	public event ProductsAvailableChangedHandler ProductsAvailableChanged;

	public delegate void ShopUpgradeHandler();
	public event ShopUpgradeHandler Chest2Upgraded;
	public event ShopUpgradeHandler Chest3Upgraded;
	public event ShopUpgradeHandler Chef2Upgraded;
	public event ShopUpgradeHandler Chef3Upgraded;
	public event ShopUpgradeHandler Food2Upgraded;
	public event ShopUpgradeHandler Food3Upgraded;

	public event ShopUpgradeHandler Gnome2Upgraded;
	public event ShopUpgradeHandler Gnome3Upgraded;
	public event ShopUpgradeHandler Gremlin2Upgraded;
	public event ShopUpgradeHandler Gremlin3Upgraded;
	public event ShopUpgradeHandler Troll2Upgraded;
	public event ShopUpgradeHandler Troll3Upgraded;

	public delegate void PopulationHandler();
	public event PopulationHandler PopulationChanged;
	public event PopulationHandler PopulationCapChanged;

	/// <summary>
	/// Upper bound for CavePopulationCap; the cap setter clamps every assignment into
	/// 0..MAX_POPULATION.
	/// </summary>
	public static readonly int MAX_POPULATION = 20;

	[HideInInspector]
	public int money = 10;
	public int Money {
		get {
			return money;
		}
		set {
			// MoneyChanged fires on every assignment, even when the value is unchanged. Listeners
			// compare the two values themselves; for example, spending 3 from the default 10
			// passes (10, 7).
			int oldValue = money;
			money = value;
			if (MoneyChanged != null) {
				MoneyChanged(oldValue, money);
			}
		}
	}
	
	/// <summary>
	/// Backed by SaveDataContainer.Instance rather than by a field here, so the value is shared
	/// with any other code that uses that container.
	/// </summary>
	public int Essences {
		get {
			return SaveDataContainer.Instance.essences;
		}
		set {
			int oldValue = SaveDataContainer.Instance.essences;
			SaveDataContainer.Instance.essences = value;
			if (EssencesChanged != null) {
				// Reads the stored value back from the container rather than passing value, so
				// listeners see what the container holds after the write.
				EssencesChanged(oldValue, SaveDataContainer.Instance.essences);
			}
		}
	}
	
	[HideInInspector]
	public int productsAvailable = 4;
	public int ProductsAvailable {
		get {
			return productsAvailable;
		}
		set {
			// ProductsAvailableChanged carries no values and fires on every set; listeners read
			// ProductsAvailable themselves.
			productsAvailable = value;
			if (ProductsAvailableChanged != null) {
				ProductsAvailableChanged();
			}
		}
	}
	
	public bool Chest2Upgrade {
		get {
			return SaveDataContainer.Instance.chest2Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.chest2Upgrade;
			SaveDataContainer.Instance.chest2Upgrade = value;
			// Fires only on a false-to-true transition. Setting true when already true, or setting
			// false, stores the value silently. The other upgrade setters below follow the same
			// rule.
			if ((SaveDataContainer.Instance.chest2Upgrade == true) && (oldValue == false)) {
				if (Chest2Upgraded != null) {
					Chest2Upgraded();
				}
			}
		}
	}
	
	public bool Chest3Upgrade {
		get {
			return SaveDataContainer.Instance.chest3Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.chest3Upgrade;
			SaveDataContainer.Instance.chest3Upgrade = value;
			if ((SaveDataContainer.Instance.chest3Upgrade == true) && (oldValue == false)) {
				if (Chest3Upgraded != null) {
					Chest3Upgraded();
				}
			}
		}
	}
	
	public bool Chef2Upgrade {
		get {
			return SaveDataContainer.Instance.chef2Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.chef2Upgrade;
			SaveDataContainer.Instance.chef2Upgrade = value;
			if ((SaveDataContainer.Instance.chef2Upgrade == true) && (oldValue == false)) {
				if (Chef2Upgraded != null) {
					Chef2Upgraded();
				}
			}
		}
	}
	
	public bool Chef3Upgrade {
		get {
			return SaveDataContainer.Instance.chef3Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.chef3Upgrade;
			SaveDataContainer.Instance.chef3Upgrade = value;
			if ((SaveDataContainer.Instance.chef3Upgrade == true) && (oldValue == false)) {
				if (Chef3Upgraded != null) {
					Chef3Upgraded();
				}
			}
		}
	}
	
	public bool Food2Upgrade {
		get {
			return SaveDataContainer.Instance.food2Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.food2Upgrade;
			SaveDataContainer.Instance.food2Upgrade = value;
			if ((SaveDataContainer.Instance.food2Upgrade == true) && (oldValue == false)) {
				if (Food2Upgraded != null) {
					Food2Upgraded();
				}
			}
		}
	}
	
	public bool Food3Upgrade {
		get {
			return SaveDataContainer.Instance.food3Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.food3Upgrade;
			SaveDataContainer.Instance.food3Upgrade = value;
			if ((SaveDataContainer.Instance.food3Upgrade == true) && (oldValue == false)) {
				if (Food3Upgraded != null) {
					Food3Upgraded();
				}
			}
		}
	}

	public bool Gnome2Upgrade {
		get {
			return SaveDataContainer.Instance.gnome2Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.gnome2Upgrade;
			SaveDataContainer.Instance.gnome2Upgrade = value;
			if ((SaveDataContainer.Instance.gnome2Upgrade == true) && (oldValue == false)) {
				if (Gnome2Upgraded != null) {
					Gnome2Upgraded();
				}
			}
		}
	}
	
	public bool Gnome3Upgrade {
		get {
			return SaveDataContainer.Instance.gnome3Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.gnome3Upgrade;
			SaveDataContainer.Instance.gnome3Upgrade = value;
			if ((SaveDataContainer.Instance.gnome3Upgrade == true) && (oldValue == false)) {
				if (Gnome3Upgraded != null) {
					Gnome3Upgraded();
				}
			}
		}
	}
	
	public bool Gremlin2Upgrade {
		get {
			return SaveDataContainer.Instance.gremlin2Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.gremlin2Upgrade;
			SaveDataContainer.Instance.gremlin2Upgrade = value;
			if ((SaveDataContainer.Instance.gremlin2Upgrade == true) && (oldValue == false)) {
				if (Gremlin2Upgraded != null) {
					Gremlin2Upgraded();
				}
			}
		}
	}
	
	public bool Gremlin3Upgrade {
		get {
			return SaveDataContainer.Instance.gremlin3Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.gremlin3Upgrade;
			SaveDataContainer.Instance.gremlin3Upgrade = value;
			if ((SaveDataContainer.Instance.gremlin3Upgrade == true) && (oldValue == false)) {
				if (Gremlin3Upgraded != null) {
					Gremlin3Upgraded();
				}
			}
		}
	}
	
	public bool Troll2Upgrade {
		get {
			return SaveDataContainer.Instance.troll2Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.troll2Upgrade;
			SaveDataContainer.Instance.troll2Upgrade = value;
			if ((SaveDataContainer.Instance.troll2Upgrade == true) && (oldValue == false)) {
				if (Troll2Upgraded != null) {
					Troll2Upgraded();
				}
			}
		}
	}
	
	public bool Troll3Upgrade {
		get {
			return SaveDataContainer.Instance.troll3Upgrade;
		}
		set {
			bool oldValue = SaveDataContainer.Instance.troll3Upgrade;
			SaveDataContainer.Instance.troll3Upgrade = value;
			if ((SaveDataContainer.Instance.troll3Upgrade == true) && (oldValue == false)) {
				if (Troll3Upgraded != null) {
					Troll3Upgraded();
				}
			}
		}
	}

	public bool dragon1Enabled = true;
	public bool Dragon1Enabled {
		get {
			return dragon1Enabled;
		}
		set {
			dragon1Enabled = value;
			// Every set refreshes GUI tab 1 through Managers.Gui, even if the value did not
			// change. The troll, gremlin and gnome setters refresh tab 3, and the food rack, chest
			// and chef setters refresh tab 2.
			Managers.Gui.RefreshTab1();
		}
	}

	public bool dragon2Enabled = false;
	public bool Dragon2Enabled {
		get {
			return dragon2Enabled;
		}
		set {
			dragon2Enabled = value;
			Managers.Gui.RefreshTab1();
		}
	}

	public bool dragon3Enabled = false;
	public bool Dragon3Enabled {
		get {
			return dragon3Enabled;
		}
		set {
			dragon3Enabled = value;
			Managers.Gui.RefreshTab1();
		}
	}

	/// <summary>
	/// Maps the chapter order to one of the three dragon flags; any other enum value reports false.
	/// </summary>
	public bool IsDragonEnabled(CHAPTER_DRAGON_ORDER order) {
		if (order == CHAPTER_DRAGON_ORDER.FIRST) {
			return Dragon1Enabled;
		} else if (order == CHAPTER_DRAGON_ORDER.SECOND) {
			return Dragon2Enabled;
		} else if (order == CHAPTER_DRAGON_ORDER.THIRD) {
			return Dragon3Enabled;
		}

		return false;
	}
	
	/// <summary>
	/// Assigns through the properties, so a matching order also refreshes GUI tab 1; an order
	/// matching none of the three changes nothing.
	/// </summary>
	public void SetEnabledDragon(CHAPTER_DRAGON_ORDER order, bool enabled) {
		if (order == CHAPTER_DRAGON_ORDER.FIRST) {
			Dragon1Enabled = enabled;
		}

		if (order == CHAPTER_DRAGON_ORDER.SECOND) {
			Dragon2Enabled = enabled;
		}
		
		if (order == CHAPTER_DRAGON_ORDER.THIRD) {
			Dragon3Enabled = enabled;
		}
	}

	[HideInInspector]
	public bool trollEnabled = false;
	public bool TrollEnabled {
		get {
			return trollEnabled;
		}
		set {
			trollEnabled = value;
			Managers.Gui.RefreshTab3();
		}
	}
	
	[HideInInspector]
	public bool gremlinEnabled = false;
	public bool GremlinEnabled {
		get {
			return gremlinEnabled;
		}
		set {
			gremlinEnabled = value;
			Managers.Gui.RefreshTab3();
		}
	}

	[HideInInspector]
	public bool gnomeEnabled = false;
	public bool GnomeEnabled {
		get {
			return gnomeEnabled;
		}
		set {
			gnomeEnabled = value;
			Managers.Gui.RefreshTab3();
		}
	}
	
	[HideInInspector]
	public bool foodRackEnabled = false;
	public bool FoodRackEnabled {
		get {
			return foodRackEnabled;
		}
		set {
			foodRackEnabled = value;
			Managers.Gui.RefreshTab2();
		}
	}
	
	[HideInInspector]
	public bool chestEnabled = false;
	public bool ChestEnabled {
		get {
			return chestEnabled;
		}
		set {
			chestEnabled = value;
			Managers.Gui.RefreshTab2();
		}
	}

	[HideInInspector]
	public bool chefEnabled = false;
	public bool ChefEnabled {
		get {
			return chefEnabled;
		}
		set {
			chefEnabled = value;
			Managers.Gui.RefreshTab2();
		}
	}

	/// <summary>
	/// Fires PopulationChanged first, then pushes the current count into the achievement manager.
	/// Reading CavePopulation here counts nests, or returns the snapshot while in edit mode.
	/// </summary>
	public void TriggerPopulationChanged() {
		if (PopulationChanged != null) {
			PopulationChanged();
		}

		Managers.Objects.Achievements.CavePopulation = CavePopulation;
	}

	[HideInInspector]
	public int cavePopulationCap = 5;
	public int CavePopulationCap {
		get {
			return cavePopulationCap;
		}
		set {
			int oldValue = cavePopulationCap;
			// Clamped to 0..MAX_POPULATION, so setting 25 stores 20 and setting -1 stores 0.
			// PopulationCapChanged fires only if the stored value differs, so setting 25 when the
			// cap is already 20 raises nothing.
			cavePopulationCap = Mathf.Clamp(value, 0, MAX_POPULATION);

			if (oldValue != cavePopulationCap) {
				if (PopulationCapChanged != null) {
					PopulationCapChanged();
				}
			}
		}
	}

	public int CavePopulation {
		get {
			// In edit mode the count comes from the snapshot taken by SaveEditCavePopulation
			// rather than from live nest counts.
			if (Managers.Objects.EditManager.InEditMode) {
				return editCavePopulation;
			} else {
				// Outside edit mode each nest counts as one resident, so 3 dragon nests and 2
				// creature nests give 5.
				return
					Managers.Objects.DragonManager.GetAllNests().Length +
					Managers.Objects.CreatureManager.GetAllNests().Length;
			}
		}
	}

	[HideInInspector]
	int editCavePopulation;
	public int EditCavePopulation {
		get {
			return editCavePopulation;
		}
		set {
			editCavePopulation = value;
		}
	}

	/// <summary>
	/// Must run before edit mode starts. In edit mode, CavePopulation returns editCavePopulation
	/// itself, so copying it would change nothing; the call then only logs a warning.
	/// </summary>
	public void SaveEditCavePopulation() {
		if (!Managers.Objects.EditManager.InEditMode) {
			editCavePopulation = CavePopulation;
		} else {
			Debug.LogWarning("Saving cave population in EditMode is what we're trying to avoid!!!");
		}
	}

	public bool CavePopulationMaxed {
		get {
			// The test is >=, so with the default cap of 5 a population of exactly 5 already
			// counts as maxed.
			return CavePopulation >= CavePopulationCap;
		}
	}

	[HideInInspector]
	public bool shopEnabled = false;
	public delegate void ShopEnabledHandler();
	public event ShopEnabledHandler ShopEnabledEvent;
	public bool ShopEnabled {
		get {
			return shopEnabled;
		}
		set {
			bool oldValue = shopEnabled;
			shopEnabled = value;

			// ShopEnabledEvent fires only when the flag goes from false to true; disabling the
			// shop, or enabling it when it is already enabled, raises nothing.
			if (!oldValue && shopEnabled) {
				if (ShopEnabledEvent != null) {
					ShopEnabledEvent();
				}
			}
		}
	}
}
