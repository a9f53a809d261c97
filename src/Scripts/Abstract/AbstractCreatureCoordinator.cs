/*
 * Contract for creature coordinators: sleep, wake and sleeping state are required, and a selling
 * hook is optional.
 */
using UnityEngine;

public abstract class AbstractCreatureCoordinator : MonoBehaviour {
	
	public abstract void Sleep();
	
	public abstract void WakeUp();
	
	public abstract bool Sleeping { get; }
	
	public virtual void BeingSold() {}
}
