using UnityEngine;

// Raises ObjectClicked when its object (usually an EZ GUI button of a board) is clicked.
// A button whose control is disabled is not clicked.
public class ObjectClickedScript : MonoBehaviour {
	
	public delegate void ObjectClickedHandler();
	public event ObjectClickedHandler ObjectClicked;
	
	protected void OnMouseDown() {
		UIButton button = GetComponent<UIButton>();
		if (button != null && !button.controlIsEnabled)
			return;
		Clicked();
	}
	
	protected virtual void Clicked() {
		if (ObjectClicked != null)
			ObjectClicked();
	}
}
