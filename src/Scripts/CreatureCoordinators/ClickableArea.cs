/*
 * Sizes the required BoxCollider from the sibling Area as a thin box and forwards mouse clicks as
 * an AreaClicked message to components on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(Area))]
[RequireComponent(typeof(BoxCollider))]
public class ClickableArea : MonoBehaviour {
		
	private BoxCollider boxCollider;
	private Area area;
	
	void Start () {
		boxCollider = gameObject.GetComponent<BoxCollider>();
		if (boxCollider == null) {
			Debug.LogError("Can not find BoxCollider");
		}
		area = gameObject.GetComponent<Area>();
		if (area == null) {
			Debug.LogError("Can not find Area");
		}
		if ((boxCollider != null) && (area != null)) {
			boxCollider.size = new Vector3(area.sizeU, 0.01f, area.sizeV);
		}
	}
	
	void OnMouseDown() {
		// DontRequireReceiver makes a click with no AreaClicked handler pass silently.
		SendMessage ("AreaClicked", SendMessageOptions.DontRequireReceiver);
	}

}
