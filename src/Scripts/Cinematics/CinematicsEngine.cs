/*
 * Plays the events array in order as a timed cinematic and is also the context those events act
 * on. Each event is activated and a one-shot timer is set to its Duration. When the timer fires,
 * EventDone deactivates that event and activates the next one. After the last event nothing
 * further starts. Events use the context to change the subtitle text and swap the diary object.
 */
using UnityEngine;

public class CinematicsEngine : MonoBehaviour, ICinematicsContext {
	
	public Vector3 diaryPosition;
	
	// Diary
	private GameObject actualDiary;
	public GameObject Diary {
		get { return actualDiary; }
		set{ 
			// Assigning a new diary destroys the previous one; assigning null only destroys the
			// old one.
			if (actualDiary != null) {
				Destroy(actualDiary);
			}
			actualDiary = value;
			if (actualDiary != null){
				actualDiary.transform.parent = transform;
				actualDiary.transform.localPosition = diaryPosition;
			}
		}
	}
	
	// Subtitles
	public SpriteText  subtitlesObject;
	private string actualSubtitles;
	public string Subtitles {
		get { return actualSubtitles; }
		set{ 
			subtitlesObject.Text = string.Empty;
			actualSubtitles = value;
			// A null or empty key leaves the text blank, and a key with no translation shows a
			// placeholder.
			if ((actualSubtitles != null) && !actualSubtitles.Equals(string.Empty)) {
				string sentence = Languages.Instance.GetLocalizedString(actualSubtitles);
				subtitlesObject.Text = (sentence != null) ? sentence : "text not found!";
			}
		}
	}	
	
	public AbstractCinematicsEvent[] events;
	private ICinematicsEvent actualEvent;
	/// <summary>
	/// -1 means no event is running.
	/// </summary>
	private int actualEventIndex = -1;
	
	private Timer eventTimer;
	
	// Use this for initialization
	void Awake () {
		eventTimer = new Timer ();
		eventTimer.AutoOff = true;
		eventTimer.TimeIsUpEvent += new Timer.TimeDelegate (EventDone);
		eventTimer.Active = false;
	}
	
	
	private void EventDone() {
		ActivateNextEvent ();
	}
	
	public void StartCinematics() {
		ActivateCinematicsEvent (0);
	}

	// Update is called once per frame
	void Update () {
		eventTimer.Update (Time.deltaTime);
	
		if (actualEvent != null) {
			actualEvent.OnUpdate(Time.deltaTime, this);
		}
	}
	
	/// <summary>
	/// Only indexes past the end are rejected; the caller must pass a non-negative index.
	/// </summary>
	private void ActivateCinematicsEvent(int index) {
		if (index >= events.Length) {
			Debug.LogError("Index of ICinematicsEvent is out of bounds! Index: " + index + ", Number of events: " + events.Length);
			return;
		}
		actualEventIndex = index;
		actualEvent = events [actualEventIndex];
		actualEvent.OnActive (this);
		eventTimer.Time = actualEvent.Duration;
		eventTimer.Active = true;
	}
	
	private void DeactivateActualCinematicsEvent() {
		if (actualEvent != null) {    	
			// Cleared to -1, so callers that need the current position must read it before calling
			// this, as ActivateNextEvent does.
			actualEventIndex = -1;
			actualEvent.OnDeactive (this);
			eventTimer.Time = 0;
			eventTimer.Active = false;	
		}
	}
	
	public void ActivateNextEvent() {
		// Read before deactivation clears it. For example, with 3 events at index 2 this gives 3,
		// nothing is activated and playback stops. With no event running it gives 0, the first
		// event.
		int index = actualEventIndex + 1;
		DeactivateActualCinematicsEvent ();
		if (index < events.Length) {
			ActivateCinematicsEvent (index);
		}
	}
	
	public void SkipCinematics() {
		DeactivateActualCinematicsEvent ();
		// The last event still runs for its full Duration before the timer ends it.
		ActivateCinematicsEvent (events.Length - 1);
	}
	
}
