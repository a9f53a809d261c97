using UnityEngine;

// Moves its object toward the target at speed (units per second of game time) and raises
// TargetReached (each frame it is there). autoDestroyAtTarget destroys its object at the target;
// turnToTarget turns the object toward the target on the ground plane while it goes.
public class HomingScript : MonoBehaviour {
	
	public delegate void TargetReachedHandler(Transform target);
	public event TargetReachedHandler TargetReached;
	
	public Transform target;
	public float speed = 1f;
	public bool autoDestroyAtTarget = true;
	public bool turnToTarget = true;
	
	void Update() {
		if (target == null)
			return;
		
		Vector3 position = transform.position;
		Vector3 targetPosition = target.position;
		float distance = Vector3.Distance(position, targetPosition);
		float step = speed * Time.deltaTime;
		
		if (turnToTarget && distance > 0) {
			float angle = (float) (System.Math.Atan2(targetPosition.x - position.x, targetPosition.z - position.z) * 180 / System.Math.PI);
			transform.rotation = Quaternion.Euler(0, angle, 0);
		}
		
		if (distance > step) {
			transform.position = position + (targetPosition - position) * (step / distance);
			return;
		}
		
		transform.position = targetPosition;
		if (TargetReached != null)
			TargetReached(target);
		if (autoDestroyAtTarget)
			Destroy(gameObject);
	}
}
