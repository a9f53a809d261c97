using UnityEngine;

// Lets the player move its item in edit mode: a click picks the item up, the item follows the point
// the mouse is at on the cave floor (the x-z plane), a click where it fits puts it down (EditingExited).
// Leaving edit mode while the item is held puts it back (EditingCancelled; a bought item is then given
// up, see BuyableItem). In selling mode a click sells the item (SellableItem) instead of moving it.
public class PositionEditableScript : MonoBehaviour {
	
	public float minDistance = 2f; // an item fits where no other item is nearer than this
	
	private bool held = false;
	private bool gone = false;
	private bool exiting = false;
	private Vector3 heldFrom;
	private EditManager editManager;
	
	// the item is going away: sold, or its purchase cancelled
	public bool Gone {
		get { return gone; }
	}
	
	void Start() {
		Register();
	}
	
	private void Register() {
		if (editManager == null && !gone) {
			editManager = Managers.Objects.EditManager;
			editManager.AddEditable(this);
		}
	}
	
	public void SetToEditingMode() {
		Register();
		PickUp();
	}
	
	public void OnEditEnter() {
	}
	
	public void OnEditExit() {
		if (held) {
			held = false;
			editManager.Editing = false;
			transform.position = heldFrom;
			// a bought item answers by giving itself up (OnDestroyMe) while EditManager still goes through its items
			exiting = true;
			SendMessage("EditingCancelled", SendMessageOptions.DontRequireReceiver);
			exiting = false;
		}
	}
	
	public void OnDestroyMe() {
		gone = true;
		if (!exiting) {
			Unregister();
		}
	}
	
	void OnDestroy() {
		Unregister();
	}
	
	private void Unregister() {
		if (editManager != null) {
			editManager.RemoveEditable(this);
			editManager = null;
		}
	}
	
	public void OnMouseDown() {
		if (gone || editManager == null || !editManager.InEditMode || Managers.Objects.SellingManager.Selling) {
			return;
		}
		if (held) {
			if (Fits()) {
				held = false;
				editManager.Editing = false;
				SendMessage("EditingExited", SendMessageOptions.DontRequireReceiver);
			} else {
				Managers.Audio.Deny.Play();
			}
		} else if (!editManager.Editing) {
			PickUp();
		}
	}
	
	void Update() {
		if (held) {
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(point.x, 0, point.z);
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
			if (other != this && !other.gone && Vector3.Distance(other.transform.position, transform.position) < minDistance) {
				return false;
			}
		}
		return true;
	}
}
