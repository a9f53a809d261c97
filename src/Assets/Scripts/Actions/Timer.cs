/// <summary>
/// While Active, Update adds dt. When the total reaches Time it restarts from zero (dropping any
/// overshoot), turns off if AutoOff is set, and raises TimeIsUpEvent. RemapTime keeps the fraction
/// done: 3 of 4 seconds remapped to 8 becomes 6.
/// </summary>
public class Timer
{
	public delegate void TimeDelegate ();

	public event TimeDelegate TimeIsUpEvent;

	private float time;
	private float elapsed;

	public bool Active { get; set; }

	public bool AutoOff { get; set; }

	public float Time {
		get { return time; }
		set { time = value; elapsed = 0; }
	}

	public float RemainingTime {
		get { return time - elapsed; }
	}

	public void Update (float dt)
	{
		if (!Active) {
			return;
		}
		elapsed += dt;
		if (elapsed >= time) {
			elapsed = 0;
			if (AutoOff) {
				Active = false;
			}
			if (TimeIsUpEvent != null) {
				TimeIsUpEvent ();
			}
		}
	}

	public void ResetTime ()
	{
		elapsed = 0;
	}

	public void LoadRemainingTime (float remainingTime)
	{
		elapsed = time - remainingTime;
	}

	public void RemapTime (float newTime)
	{
		if (time > 0) {
			elapsed = elapsed * newTime / time;
		}
		time = newTime;
	}
}
