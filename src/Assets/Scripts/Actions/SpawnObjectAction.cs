/*
 * Instantiates prefab on each trigger on, optionally renaming it and parenting it to this object,
 * then puts it at this object's world position or at offset; trigger off does nothing.
 */
using UnityEngine;

public class SpawnObjectAction : AbstractAction
{
	public GameObject prefab;
	public Vector3 offset;
	public bool useMyPositionAsOffset;
	public bool useMeAsParent = true;
	public bool isOffsetLocal = true;
	public string objectName = string.Empty;

	protected override void DoTriggerOn ()
	{
		GameObject spawned = (GameObject)Instantiate (prefab);

		if (!objectName.Equals (string.Empty)) {
			spawned.name = objectName;
		}

		if (useMeAsParent) {
			spawned.transform.parent = transform;
		}

		Vector3 newPosition;
		if (useMyPositionAsOffset) {
			newPosition = transform.position;
		} else {
			newPosition = offset;
		}

		// This object's position is already in world space, so it is always set as a world
		// position, whatever isOffsetLocal says.
		if (isOffsetLocal && !useMyPositionAsOffset) {
			spawned.transform.localPosition = newPosition;
		} else {
			spawned.transform.position = newPosition;
		}
	}
	
	protected override void DoTriggerOff ()
	{
	}
}
