/*
 * Base for timed cinematics steps. OnActive fires the object's ManualTrigger, then runs the
 * subclass hook. OnDeactive runs only the hook. Duration tells the engine how long the step lasts,
 * and OnUpdate does nothing.
 */
using UnityEngine;

public abstract class AbstractCinematicsEvent : MonoBehaviour, ICinematicsEvent {
	
	private ManualTrigger trigger;
	
	public float duration = 2f;
	public float Duration {
		get { return duration; }
	}
	
	protected abstract void OnActiveMe(ICinematicsContext context);
	
	protected abstract void OnDeactiveMe(ICinematicsContext context);
	
	// Use this for initialization
	void Start () {
		trigger = GetComponent<ManualTrigger> ();
	}


	public void OnActive (ICinematicsContext context)
	{
		trigger.SendTriggerOnManually();
		OnActiveMe(context);
	}

	public void OnDeactive (ICinematicsContext context)
	{
		OnDeactiveMe(context);
	}
	
	public void OnUpdate (float tpf, ICinematicsContext context)
	{
		
	}
	
	
}
