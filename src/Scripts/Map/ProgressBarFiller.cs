using UnityEngine;

// Fills the UIProgressBar on its object: instantly, or gradually, moving the bar's value
// toward the wanted one at fillSpeed (the whole bar per 1/fillSpeed seconds of game time).
[RequireComponent(typeof(UIProgressBar))]
public class ProgressBarFiller : MonoBehaviour
{
	public float fillSpeed = 0.5f;

	private float value;
	private float targetValue;

	public void SetValueInstantly(float newValue)
	{
		value = Mathf.Clamp01(newValue);
		targetValue = value;
		GetComponent<UIProgressBar>().Value = value;
	}

	public void SetValueGradually(float newValue)
	{
		targetValue = Mathf.Clamp01(newValue);
	}

	private void Update()
	{
		if (value == targetValue)
		{
			return;
		}
		float step = fillSpeed * Time.deltaTime;
		if (Mathf.Abs(targetValue - value) <= step)
		{
			value = targetValue;
		}
		else
		{
			value += (targetValue > value) ? step : -step;
		}
		GetComponent<UIProgressBar>().Value = value;
	}
}
