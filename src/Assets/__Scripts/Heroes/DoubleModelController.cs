using UnityEngine;

// A creature drawn by two models, one looking left and one looking right: only the model of
// the side it faces is drawn (its renderers enabled). Both stay active, so the animators and
// the material changes keep them alike.
public class DoubleModelController : MonoBehaviour {
	
	public GameObject leftModel;
	public GameObject rightModel;
	
	private bool leftFacing = true;
	
	public bool IsLeftFacing {
		get { return leftFacing; }
	}
	
	void Start() {
		Face(leftFacing);
	}
	
	// Faces the side where the position lies; keeps the side when it is straight ahead.
	public void FaceTo(Vector3 position) {
		if (position.x < transform.position.x) {
			FaceToLeft();
		} else if (position.x > transform.position.x) {
			FaceToRight();
		}
	}
	
	public void FaceToLeft() {
		Face(true);
	}
	
	public void FaceToRight() {
		Face(false);
	}
	
	private void Face(bool left) {
		leftFacing = left;
		ShowModel(leftModel, left);
		ShowModel(rightModel, !left);
	}
	
	private void ShowModel(GameObject model, bool show) {
		foreach (Renderer modelRenderer in model.GetComponentsInChildren<Renderer>()) {
			modelRenderer.enabled = show;
		}
	}
}
