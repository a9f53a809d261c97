using UnityEngine;

// Swaps what an item shows in and out of edit mode: normalView out of it, editView in it
// (either may be left empty). OnDestroyMe: the item is going away (sold, buying cancelled,
// debris removed), so it stops following edit mode.
public class EditSwapScript : MonoBehaviour {
	
	public GameObject normalView;
	public GameObject editView;
	
	private EditManager editManager;
	
	void Start() {
		editManager = Managers.Objects.EditManager;
		editManager.EditModeEntered += EditEntered;
		editManager.EditModeExited += EditExited;
		ShowViews(editManager.InEditMode);
	}
	
	public void OnDestroyMe() {
		if (editManager != null) {
			editManager.EditModeEntered -= EditEntered;
			editManager.EditModeExited -= EditExited;
			editManager = null;
		}
	}
	
	void OnDestroy() {
		OnDestroyMe();
	}
	
	void EditEntered() {
		ShowViews(true);
	}
	
	void EditExited() {
		ShowViews(false);
	}
	
	private void ShowViews(bool editing) {
		if (normalView != null)
			normalView.SetActiveRecursively(!editing);
		if (editView != null)
			editView.SetActiveRecursively(editing);
	}
}
