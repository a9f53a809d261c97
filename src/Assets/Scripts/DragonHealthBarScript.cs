using UnityEngine;

// The health bar over a fighting dragon: Show puts the dragon's health fraction on the
// UIProgressBar of a child and shows that child for showTime seconds (game time), then hides it.
public class DragonHealthBarScript : MonoBehaviour
{
	public float showTime = 2f;

	private UIProgressBar bar;
	private float timeLeft;

	public void Show(float health)
	{
		if (bar == null)
		{
			bar = GetComponentInChildren<UIProgressBar>();
		}
		bar.gameObject.SetActiveRecursively(true);
		bar.Value = Mathf.Clamp01(health);
		timeLeft = showTime;
	}

	private void Update()
	{
		if (timeLeft <= 0)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
		{
			bar.gameObject.SetActiveRecursively(false);
		}
	}
}
