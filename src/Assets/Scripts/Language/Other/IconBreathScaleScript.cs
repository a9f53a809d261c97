/// <summary>
/// Plays the IconBubble animation once, then loops breathScale, which is queued after it.
/// </summary>
public class IconBreathScaleScript : UnityEngine.MonoBehaviour
{
	private void Start()
	{
		base.animation["IconBubble"].wrapMode = UnityEngine.WrapMode.Once;
		base.animation["breathScale"].wrapMode = UnityEngine.WrapMode.Loop;
		base.animation.Play("IconBubble");
		base.animation.PlayQueued("breathScale");
	}
}
