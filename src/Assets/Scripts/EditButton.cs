/*
 * Toggles edit mode on click, choosing by its current state.
 */
using UnityEngine;

public class EditButton : MonoBehaviour {

	public void OnClick() {
		if(Managers.Objects.EditManager.InEditMode)
			Managers.Objects.EditManager.ExitEditMode();
		else
			Managers.Objects.EditManager.EnterEditMode();
	}
}
