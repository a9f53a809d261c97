/*
 * Tracks whether the player is in selling mode, which rides on edit mode: entering saves the edit
 * cave population and enters edit mode, and any exit from edit mode also ends selling through the
 * EditModeExited handler set up in Start.
 */
using UnityEngine;

public class SellingManager : MonoBehaviour {

	private static SellingManager instance = null;
	
	private bool selling = false;
	private bool reallySellShown = false;
	
	public static SellingManager GetInstance() {
		if(instance == null) {
			instance = FindObjectOfType(typeof(SellingManager)) as SellingManager;
			if(instance == null) {
				Debug.LogError("No SellingManager found!");
			}
		}
		return instance;
	}
	
	public bool Selling {
		get {
			return selling;
		}	
	}

	public bool ReallySellShown {
		get {
			return reallySellShown;
		}
		set {
			reallySellShown = value;
		}	
	}
	
	void Start () {
		Managers.Objects.EditManager.EditModeExited += new EditManager.EditManagerHandler(ExitSellingMode);
	}
	
	public void EnterSellingMode() {
		if(Selling) return;
		
		Managers.Player.SaveEditCavePopulation();
		selling = true;
		Managers.Objects.EditManager.EnterEditMode();
	}
	public void ExitSellingMode() {
		if(!Selling) return;
		
		// Cleared before ExitEditMode so that, if that call raises EditModeExited, the nested
		// ExitSellingMode call returns at the guard.
		selling = false;
		Managers.Objects.EditManager.ExitEditMode();
	}
}
