/*
 * Effectively disables box colliders by shrinking them to disabledSize, and later restores their
 * recorded sizes. onDisables decides whether the on or the off trigger disables, and the other
 * trigger enables. includeChildren selects either every BoxCollider in the hierarchy or only the
 * one on this object. Disabling fills the sizes dictionary and enabling reads from it, so an
 * enable restores only colliders that were shrunk by the last disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxColliderDisablingAction : AbstractAction
{
	/// <summary>
	/// Original size of each collider as captured at the last disable.
	/// </summary>
	private IDictionary<BoxCollider, Vector3> sizes = new Dictionary<BoxCollider, Vector3> ();

	public bool onDisables = true;
	public bool includeChildren = true;
	public Vector3 disabledSize = new Vector3 (0.01f, 0.01f, 0.01f);
	
	protected override void DoTriggerOn ()
	{
		if (onDisables) {
			Disable (includeChildren);
		} else {
			Enable (includeChildren);
		}
	}

	protected override void DoTriggerOff ()
	{
		if (onDisables) {
			Enable (includeChildren);
		} else {
			Disable (includeChildren);
		}
	}

	private void Enable (bool includeChildren)
	{
		if (includeChildren) {
			EnableWithChildren ();
		} else {
			EnableWithoutChildren ();
		}
	}

	private void Disable (bool includeChildren)
	{
		// Cleared first because Dictionary.Add throws when a key is already present, and each
		// disable re-adds every collider it shrinks.
		sizes.Clear ();

		if (includeChildren) {
			DisableWithChildren ();
		} else {
			DisableWithoutChildren ();
		}
	}
	
	private void DisableWithChildren ()
	{
		BoxCollider[] boxColliders = GetComponentsInChildren<BoxCollider> ();
		foreach (BoxCollider bCollider in boxColliders) {
			Disable (bCollider);
		}
	}

	private void DisableWithoutChildren ()
	{
		BoxCollider bCollider = GetComponent<BoxCollider> ();
		Disable (bCollider);
	}

	private void Disable (BoxCollider bCollider)
	{
		Vector3 oldSize = bCollider.size;
		sizes.Add (bCollider, oldSize);
		bCollider.size = disabledSize;
	}
	
	private void EnableWithChildren ()
	{
		BoxCollider[] boxColliders = GetComponentsInChildren<BoxCollider> ();
		foreach (BoxCollider bCollider in boxColliders) {
			Enable (bCollider);
		}
	}

	private void EnableWithoutChildren ()
	{
		BoxCollider bCollider = GetComponent<BoxCollider> ();
		Enable (bCollider);
	}

	private void Enable (BoxCollider bCollider)
	{
		Vector3 oldSize;
		// A collider that was not recorded at the last disable, such as one added since, keeps its
		// current size and a warning is logged.
		if (sizes.TryGetValue (bCollider, out oldSize)) {
			bCollider.size = oldSize;
		} else {
			Debug.LogWarning ("BoxCollider's size can not be retrieved!");
		}
	}
}
