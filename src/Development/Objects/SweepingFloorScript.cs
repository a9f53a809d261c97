/*
 * Sweep destroys every child object under this transform.
 */
using UnityEngine;

public class SweepingFloorScript : MonoBehaviour
{
	public void Sweep()
	{
		foreach(Transform child in transform)
			Destroy(child.gameObject);
	}
}
