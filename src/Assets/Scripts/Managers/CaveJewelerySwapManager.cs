/*
 * Switches play between the cave and the jewellery table. SwapTo sets the game state and GUI,
 * enables one of the two cameras, moves the gems between the cave chests and the jewellery chest,
 * and then raises Swap. A swap to the side already active does nothing. GetInstance finds the
 * manager in the scene and logs an error when there is none.
 */
using UnityEngine;

public class CaveJewelerySwapManager : MonoBehaviour {
	public delegate void SwapHandler(bool toCave);
	public event SwapHandler Swap;
	
	private static CaveJewelerySwapManager instance = null;
	
	/// <summary>
	/// Play starts in the cave, so a first SwapToCave is ignored.
	/// </summary>
	private bool inCave = true;
	
	public static CaveJewelerySwapManager GetInstance() {
		if (instance == null) {
			instance = FindObjectOfType(typeof(CaveJewelerySwapManager)) as CaveJewelerySwapManager;
			if (instance == null) {
				Debug.LogError("No CaveJewelerySwapManager found!");
			}
		}
		return instance;
	}
	
	// called by the jewellery button
	public void SwapToJewelery() {
		SwapTo(false);
	}
	
	// called by the jewellery table's back button
	public void SwapToCave() {
		SwapTo(true);
	}
	
	private void SwapTo(bool toCave) {
		if (inCave == toCave) {
			return;
		}
		inCave = toCave;
		
		if (toCave) {
			Managers.Game.SetState(typeof(CaveGameState));
			Managers.Gui.DisableJeweleryGUI();
			BringGemsToCave();
		} else {
			// Edit mode is left before the state changes to the jewellery state.
			Managers.Objects.EditManager.ExitEditMode();
			Managers.Game.SetState(typeof(JeweleryGameState));
			Managers.Gui.EnableJeweleryGUI();
			BringGemsToJewelery();
		}
		Managers.Objects.CaveCamera.enabled = toCave;
		Managers.Objects.JeweleryCamera.enabled = !toCave;
		
		if (Swap != null) {
			Swap(toCave);
		}
	}
	
	// the gems collected in the cave chests go to the jewellery chest
	private void BringGemsToJewelery() {
		foreach (GameObject chest in Managers.Objects.ChestManager.GetAllCaveChests()) {
			foreach (GemScript gem in chest.GetComponent<Chest>().GetAllGems()) {
				PutGem(gem, Managers.Objects.ChestManager.ChestJewelery);
			}
		}
		GemsMoved();
	}
	
	// and the gems not used at the jewellery table go back to the cave chests
	private void BringGemsToCave() {
		foreach (GemScript gem in Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().GetAllGems()) {
			// Each gem goes to a cave chest that still has room. Once none has room the loop stops
			// and the remaining gems stay in the jewellery chest.
			GameObject chest = Managers.Objects.ChestManager.GetNotFullCaveChest();
			if (chest == null) {
				break;
			}
			PutGem(gem, chest);
		}
		GemsMoved();
	}
	
	private void PutGem(GemScript gem, GameObject chest) {
		gem.transform.parent = chest.transform;
		// The gem is reparented to the chest and placed at a random point of the chest's Area.
		gem.transform.position = chest.GetComponent<Area>().GetRandomPositionFromArea();
	}
	
	/// <summary>
	/// After every move, all chests refresh which gems they show, then the jewellery gems and the
	/// gem count listeners are updated.
	/// </summary>
	private void GemsMoved() {
		Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().RefreshGemsVisibility();
		foreach (GameObject chest in Managers.Objects.ChestManager.GetAllCaveChests()) {
			chest.GetComponent<Chest>().RefreshGemsVisibility();
		}
		JeweleryGemScript.UpdateJeweleryGems();
		Managers.Objects.ChestManager.TriggerGemCountChanged();
	}
}
