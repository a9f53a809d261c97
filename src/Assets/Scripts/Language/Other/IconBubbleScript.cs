/// <summary>
/// Plays the clip as a one-shot with a random pitch between 0.85 and 1.2.
/// </summary>
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
public class IconBubbleScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip clip;

	public void playOnBubble()
	{
		audio.pitch = UnityEngine.Random.Range(0.85f, 1.2f);
		audio.PlayOneShot(clip);
	}
}
