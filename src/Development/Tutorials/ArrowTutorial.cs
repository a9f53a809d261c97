/*
 * When shown, spawns the arrow prefab as a child at this object's origin and then calls HookMe.
 * Finish calls UnHookMe and destroys the arrow.
 */
using UnityEngine;

public abstract class ArrowTutorial : LinearTutorial
{
	public GameObject arrowPrefab;
	private GameObject arrow;
	
	protected override void ShowMe()
	{
		arrow = (GameObject) Instantiate(arrowPrefab);
		arrow.transform.parent = transform;
		arrow.transform.localPosition = Vector3.zero;

		HookMe();
	}
	
	protected override void Finish ()
	{
		UnHookMe();
		
		Destroy(arrow);
	}

    protected abstract void HookMe();
	protected abstract void UnHookMe();
}
