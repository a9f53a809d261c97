// Replaces SpriteManager 2's sprites (SpriteRoot, SpriteBase, PackedSprite, SuperSprite).
// No art: a sprite keeps its current animation (shown by the host's `show`), whether it is paused, and its colour;
// hiding a sprite switches its renderer off.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SpriteRoot : MonoBehaviour
{
	public Color color = Color.white;

	public void Hide(bool tf)
	{
		if (renderer)
			renderer.enabled = !tf;
	}

	public void SetColor(Color c)
	{
		color = c;
	}
}

public class SpriteBase : SpriteRoot
{
	// the animation playing, null on the still frame
	public string CurrentAnimName { get; private set; }
	public bool IsPaused { get; private set; }

	public void PlayAnim(string name)
	{
		CurrentAnimName = name;
		IsPaused = false;
	}

	public void PauseAnim()
	{
		IsPaused = true;
	}

	public void UnpauseAnim()
	{
		IsPaused = false;
	}

	public void RevertToStatic()
	{
		CurrentAnimName = null;
		IsPaused = false;
	}
}

public class PackedSprite : SpriteBase
{
}

public class SuperSprite : MonoBehaviour
{
	public string CurrentAnimName { get; private set; }

	public void PlayAnim(string name)
	{
		CurrentAnimName = name;
	}
}
