using UnityEngine;

// Sits on a model (the child with the collider): a click on the model is told to the model's
// owners above it by the "ModelClicked" message (Debris, TreasureScript, IceCube, hero scripts,
// ModelClickedTrigger), then ObjectClicked is raised.
public class ModelObjectClickedScript : ObjectClickedScript {
	
	protected override void Clicked() {
		SendMessageUpwards("ModelClicked", SendMessageOptions.DontRequireReceiver);
		base.Clicked();
	}
}
