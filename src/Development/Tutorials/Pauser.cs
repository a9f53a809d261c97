using UnityEngine;

// Pauses the game: stops its time (Time.timeScale 0) and gives back the time scale it had before.
public class Pauser : MonoBehaviour
{
	private bool paused;
	private float timeScaleBeforePause = 1;
	
	public bool Paused
	{
		set {
			if (value == paused) {
				return;
			}
			paused = value;
			if (paused) {
				timeScaleBeforePause = Time.timeScale;
				Time.timeScale = 0;
			} else {
				Time.timeScale = timeScaleBeforePause;
			}
		}
	}
}
