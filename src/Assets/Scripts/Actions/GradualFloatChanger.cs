/// <summary>
/// Moves ActualValue toward the target by GradualChangeSpeed times dt on each Update and stops
/// exactly on the target. For example, from 0 to 1 at speed 2 with dt 0.3 it goes to 0.6, then to
/// 1. Equal ends finish at once.
/// </summary>
public class GradualFloatChanger
{
	private float actualValue;
	private float targetValue;
	private bool inProgress;

	public float GradualChangeSpeed { get; set; }

	public float ActualValue {
		get { return actualValue; }
	}

	public bool InProgress {
		get { return inProgress; }
	}

	public void SetValueGradually (float from, float to)
	{
		actualValue = from;
		targetValue = to;
		inProgress = from != to;
	}

	public void Update (float dt)
	{
		if (!inProgress) {
			return;
		}
		float step = GradualChangeSpeed * dt;
		if (actualValue < targetValue) {
			actualValue = actualValue + step < targetValue ? actualValue + step : targetValue;
		} else {
			actualValue = actualValue - step > targetValue ? actualValue - step : targetValue;
		}
		inProgress = actualValue != targetValue;
	}
}
