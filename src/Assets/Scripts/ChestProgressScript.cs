/*
 * Shows one chest's gem fill as a gradually moving bar and a "gems/capacity" label. It refreshes
 * when a chest is assigned and on every gem count change, until Delete unsubscribes it and removes
 * the text.
 */
using UnityEngine;

public class ChestProgressScript : MonoBehaviour {
	
	private Chest chest;
	private ProgressBarFiller progressFiller;
	private SpriteText text;
	
	public Chest Chest {
		get{
			return chest;
		}
		set {
			chest = value;
			Refresh();
		}
	}

	// Use this for initialization
	void Awake () {
		progressFiller = GetComponentInChildren<ProgressBarFiller>();
		text = GetComponentInChildren<SpriteText>();
		
		Managers.Objects.ChestManager.GemCountChanged += Refresh;
	}
	
	private void Refresh() {
		// The subscription in Awake can fire before any chest is assigned, so Refresh returns
		// early.
		if(Chest == null)
			return;
		int gems = Chest.GetNumberOfGemsInChest();
		int capacity = Chest.Capacity;
		// For example, 3 gems with capacity 12 gives 0.25; unlike the overall bars, this value is
		// not clamped.
		float value = ((float) gems ) / capacity;
		
		progressFiller.SetValueGradually(value);
		text.Text = "" + gems + "/" + capacity;
	}

	public void Delete() {
		Managers.Objects.ChestManager.GemCountChanged -= Refresh;
		if(text != null)
			text.Delete();
	}

	/// <summary>
	/// Forces a refresh for every progress script under the ChestProgresses object.
	/// </summary>
	public static void RefreshAllChestProgresses () {
		foreach(ChestProgressScript progress in Managers.Objects.ChestProgresses.GetComponentsInChildren<ChestProgressScript>()){
			progress.Refresh();
		}
	}
}
