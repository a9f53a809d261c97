/*
 * Scales the object once at Start by GameUtils.VIEW_SCALE_MODIFIER times its own localModifier.
 */
using UnityEngine;

public class ViewModifier : MonoBehaviour
{
	private void Start()
	{
		base.transform.localScale *= GameUtils.VIEW_SCALE_MODIFIER * this.localModifier;
	}

	public float localModifier = 1f;
}
