using UnityEngine;

public class DebrisProximityChecker : MonoBehaviour {
	
	public delegate void DebrisesProximityHandler();
	public event DebrisesProximityHandler DebrisesFarEnough;
	public event DebrisesProximityHandler DebrisCloseEnough;
	
	public float radius = 1f;
	public float proximityCheckingTime = 1f;
	
	private Timer proximityTimer;
	/// <summary>
	/// Last debris found within radius; it is checked first so the full scan over all debris runs
	/// only after it leaves range or is deactivated.
	/// </summary>
	private Transform closeDebris;
	private bool isClose;
	
	void Start() {
		proximityTimer = new Timer();
		proximityTimer.Time = proximityCheckingTime;
		proximityTimer.AutoOff = false;
		// The timer, ticked from Update with frame time, triggers CheckProximity through this
		// event.
		proximityTimer.TimeIsUpEvent += CheckProximity;
		proximityTimer.Active = true;
	}
	
	void Update() {
		proximityTimer.Update(Time.deltaTime);
	}
	
	private bool IsClose
	{
		get { return isClose; }
		set
		{
			// Events fire only on a change, so repeated true results raise DebrisCloseEnough once.
			if (isClose == value)
				return;
			
			isClose = value;
			
			if (isClose) {
				if (DebrisCloseEnough != null) // Is anyone interested?
    				DebrisCloseEnough.Invoke();
			} else {
				if (DebrisesFarEnough != null) // Is anyone interested?
    				DebrisesFarEnough.Invoke();
			}
		}
	}
	
	private void CheckProximity() {
		if (closeDebris == null) {
			IsClose = IsCloseToAnyDebris();
			return;
		}
		
		if (closeDebris.gameObject.active && IsInRadius(closeDebris)) {
			IsClose = true;
		} else {
			IsClose = IsCloseToAnyDebris();
		}
	}
	
	/// <summary>
	/// Checks immediately instead of waiting for the timer, so this call can raise either event.
	/// </summary>
	public bool IsInDebrisRange() {
		CheckProximity();	
		return IsClose;
	}
	
	private bool IsCloseToAnyDebris() {
		// Takes the first match in child order, not the nearest, and sets or clears the cache.
		foreach (Debris debris in Managers.Objects.Debrises.GetComponentsInChildren<Debris>()) {
			if (IsInRadius(debris.transform)) {
				closeDebris = debris.transform;
				return true;
			}
		}
		closeDebris = null;
		return false;
	}
	
	private bool IsInRadius(Transform debris) {
		// Boundary is inclusive: with radius 1, a distance of exactly 1 counts as close.
		if (Vector3.Distance(transform.position, debris.position) <= radius)
			return true;
		else 
			return false;
	}
}
