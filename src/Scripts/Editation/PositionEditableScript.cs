using UnityEngine;

// Lets the player move its item in edit mode: a click picks the item up, the item follows the point
// the mouse is at on the cave floor, a click where it fits puts it down. Leaving edit mode while
// the item is held cancels the move (a bought item is then given up, see BuyableItem).
public class PositionEditableScript : MonoBehaviour {
	
	public float minDistance = 2f; // an item fits where no other item is nearer than this
	
	private bool held = false;
	private Vector3 heldFrom;
	private EditManager editManager;
	
	void Start() {
		editManager = Managers.Objects.EditManager;
		editManager.AddEditable(this);
	}
	
	public void SetToEditingMode() {
		if (editManager == null) {
			Start();
		}
		PickUp();
	}
	
	public void OnEditEnter() {
	}
	
	public void OnEditExit() {
		if (held) {
			held = false;
			editManager.Editing = false;
			transform.position = heldFrom;
			SendMessage("EditingCancelled", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnDestroyMe() {
		if (editManager != null) {
			editManager.RemoveEditable(this);
			editManager = null;
		}
	}
	
	void OnDestroy() {
		OnDestroyMe();
	}
	
	public void OnMouseDown() {
		if (editManager == null || !editManager.InEditMode) {
			return;
		}
		if (held) {
			if (Fits()) {
				held = false;
				editManager.Editing = false;
				SendMessage("EditingExited", SendMessageOptions.DontRequireReceiver);
			}
		} else if (!editManager.Editing) {
			PickUp();
		}
	}
	
	void Update() {
		if (held) {
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(point.x, transform.position.y, point.z);
		}
	}
	
	private void PickUp() {
		held = true;
		heldFrom = transform.position;
		editManager.Editing = true;
		SendMessage("EditingEntered", SendMessageOptions.DontRequireReceiver);
	}
	
	private bool Fits() {
		foreach (PositionEditableScript other in FindObjectsOfType(typeof(PositionEditableScript))) {
			if (other != this && Vector3.Distance(other.transform.position, transform.position) < minDistance) {
				return false;
			}
		}
		return true;
	}
}
