// Replaces SpriteManager 2's sprites (SpriteRoot, SpriteBase, AutoSpriteBase, PackedSprite, SuperSprite).
// No art: a sprite keeps what the scripts set, its current animation, whether it is paused, hidden, and its colour.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SpriteRoot : MonoBehaviour
{
	public Color color = Color.white;
	bool hidden;

	public bool IsHidden { get { return hidden; } }

	public void Hide(bool tf)
	{
		hidden = tf;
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
	string anim;
	bool paused;

	// the animation playing (null when the sprite shows its static frame), and whether it is paused
	public string CurrentAnimName { get { return anim; } }
	public bool IsPaused { get { return paused; } }

	public void PlayAnim(string name)
	{
		anim = name;
		paused = false;
	}

	public void PauseAnim()
	{
		paused = true;
	}

	public void UnpauseAnim()
	{
		paused = false;
	}

	public void RevertToStatic()
	{
		anim = null;
		paused = false;
	}
}

public class AutoSpriteBase : SpriteBase
{
}

public class PackedSprite : AutoSpriteBase
{
}

public class SuperSprite : MonoBehaviour
{
	string anim;

	public string CurrentAnimName { get { return anim; } }

	public void PlayAnim(string name)
	{
		anim = name;
	}
}
