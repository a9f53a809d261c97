/*
 * Holds the player's saved progress for four caves, plus essence count and upgrade flags, on one
 * scene object that callers reach through Instance. Each per-cave value is stored as four separate
 * fields. Index-based getter and setter pairs map index 1 to 4 onto those fields. Any other index
 * logs a warning, and then the getter returns false or 0 while the setter leaves every field
 * unchanged. Clear puts every stored value back to its new-game state.
 */
using UnityEngine;

public class SaveDataContainer : MonoBehaviour
{
	/// <summary>
	/// Public field read through LastCave, which writes 1 back and returns it whenever the stored
	/// value has dropped below 1.
	/// </summary>
	public int lastCave = 1;
	
	//these bools indicate if the day is finished so next time the game starts from the next day
	public bool inCave1;	private bool inCave2;	private bool inCave3;	private bool inCave4;
	private bool dayInCave1;	private bool dayInCave2;	private bool dayInCave3;	private bool dayInCave4;
	
	/// <summary>
	/// Days counted per cave, read and written by index through DaysElapsedInCave and
	/// SetDaysElapsedInCave; no range is enforced.
	/// </summary>
	public int daysElapsedInCave1;
	public int daysElapsedInCave2;
	public int daysElapsedInCave3;
	public int daysElapsedInCave4;
	
	// percent of cave dragons did
	public float progressInCave1;
	public float progressInCave2;
	public float progressInCave3;
	public float progressInCave4;
	
	/// <summary>
	/// Per-cave completion flags, reached by index through CaveFinished and SetCaveFinished.
	/// </summary>
	public bool cave1Finished;
	public bool cave2Finished;
	public bool cave3Finished;
	public bool cave4Finished;
	
	/// <summary>
	/// Per-cave day totals, reached by index through DaysToFinishCave and SetDaysToFinishCave and
	/// stored exactly as given.
	/// </summary>
	public int daysToFinishCave1;
	public int daysToFinishCave2;
	public int daysToFinishCave3;
	public int daysToFinishCave4;
	
	public int essences;
	
	/// <summary>
	/// Upgrade flags stored in level 2 and 3 pairs; nothing in this class reads them, and only
	/// Clear writes them.
	/// </summary>
	public bool chest2Upgrade;
	public bool chest3Upgrade;
	public bool chef2Upgrade;
	public bool chef3Upgrade;
	public bool food2Upgrade;
	public bool food3Upgrade;
	public bool gnome2Upgrade;
	public bool gnome3Upgrade;
	public bool gremlin2Upgrade;
	public bool gremlin3Upgrade;
	public bool troll2Upgrade;
	public bool troll3Upgrade;
	
	
	private static SaveDataContainer instance = null;
	
	/// <summary>
	/// Finds the scene's SaveDataContainer on first access and caches it. If none exists it logs an
	/// error and returns null, and since the cache stays null the search repeats on the next
	/// access.
	/// </summary>
	public static SaveDataContainer Instance
	{
		get
		{
			if (instance == null) {
				instance = FindObjectOfType (typeof(SaveDataContainer)) as SaveDataContainer;
				if (instance == null)
					Debug.LogError ("Could not locate a SaveDataContainer object. You have to have exactly " +
				            "one SaveDataContainer in the scene.");
			} 
			return instance;
		}
	}
	
	/// <summary>
	/// The setter ignores 0 and negatives, so LastCave = 0 keeps the previous cave. The getter also
	/// repairs a value below 1 that was written straight into the public field.
	/// </summary>
	public int LastCave {
		get {if (lastCave < 1) lastCave = 1; return lastCave;}
		set {if (value > 0) lastCave = value;}
	}
	
	public bool InCave1 {
		get {return inCave1;}
		set {inCave1 = value;}
	}
	
	public bool InCave2 {
		get {return inCave2;}
		set {inCave2 = value;}
	}
	
	public bool InCave3 {
		get {return inCave3;}
		set {inCave3 = value;}
	}
	
	public bool InCave4 {
		get {return inCave4;}
		set {inCave4 = value;}
	}
	
	/// <summary>
	/// For example, IsInCave(3) returns inCave3, while IsInCave(0) or IsInCave(5) logs a warning
	/// and returns false.
	/// </summary>
	public bool IsInCave (int index)
	{
		switch (index) {
		case 1:
			return InCave1;
		case 2:
			return InCave2;
		case 3:
			return InCave3;
		case 4:
			return InCave4;
		default:
			Debug.LogWarning ("Unknown cave index: " + index);
			return false;
		}
	}
	
	/// <summary>
	/// An index outside 1 to 4 only logs a warning and changes nothing.
	/// </summary>
	public void SetInCave (int index, bool value)
	{
		switch (index) {
		case 1:
			InCave1 = value;
			break;
		case 2:
			InCave2 = value;
			break;
		case 3:
			InCave3 = value;
			break;
		case 4:
			InCave4 = value;
			break;
		default:
			Debug.LogWarning ("Unknown cave index: " + index);
			break;
		}
	}
	
	public bool DayInCave1 {
		get {return dayInCave1;}
		set {dayInCave1 = value;}
	}
	
	public bool DayInCave2 {
		get {return dayInCave2;}
		set {dayInCave2 = value;}
	}
	
	public bool DayInCave3 {
		get {return dayInCave3;}
		set {dayInCave3 = value;}
	}
	
	public bool DayInCave4 {
		get {return dayInCave4;}
		set {dayInCave4 = value;}
	}
	
	/// <summary>
	/// Same mapping as IsInCave, but over the dayInCave flags; an unknown index gives false.
	/// </summary>
	public bool IsDayInCave (int index)
	{
		switch (index) {
		case 1:
			return DayInCave1;
		case 2:
			return DayInCave2;
		case 3:
			return DayInCave3;
		case 4:
			return DayInCave4;
		default:
			Debug.LogWarning ("Unknown index " + index);
			return false;
		}
	}
	
	public void SetDayInCave (int index, bool value)
	{
		switch (index) {
		case 1:
			DayInCave1 = value;
			break;
		case 2:
			DayInCave2 = value;
			break;
		case 3:
			DayInCave3 = value;
			break;
		case 4:
			DayInCave4 = value;
			break;
		default:
			Debug.LogWarning ("Unknown cave index: " + index);
			break;
		}
	}
	
	/// <summary>
	/// An unknown index returns 0, the same value as a cave with no days counted, so the return
	/// value alone cannot tell the two apart.
	/// </summary>
	public int DaysElapsedInCave (int index)
	{
		switch (index) {
		case 1:
			return daysElapsedInCave1;
		case 2:
			return daysElapsedInCave2;
		case 3:
			return daysElapsedInCave3;
		case 4:
			return daysElapsedInCave4;
		default:
			Debug.LogWarning ("Unknown index " + index);
			return 0;
		}
	}
	
	public void SetDaysElapsedInCave (int index, int value)
	{
		switch (index) {
		case 1:
			daysElapsedInCave1 = value;
			break;
		case 2:
			daysElapsedInCave2 = value;
			break;
		case 3:
			daysElapsedInCave3 = value;
			break;
		case 4:
			daysElapsedInCave4 = value;
			break;
		default:
			Debug.LogWarning ("Unknown cave index: " + index);
			break;
		}
	}
	
	/// <summary>
	/// Returns the stored float with no clamping, and 0 for an unknown index.
	/// </summary>
	public float ProgressInCave (int index)
	{
		switch (index) {
		case 1:
			return progressInCave1;
		case 2:
			return progressInCave2;
		case 3:
			return progressInCave3;
		case 4:
			return progressInCave4;
		default:
			Debug.LogWarning ("Unknown index " + index);
			return 0;
		}
	}
	
	/// <summary>
	/// Stores the value unchanged; no range is checked or enforced.
	/// </summary>
	public void SetProgressInCave (int index, float value)
	{
		switch (index) {
		case 1:
			progressInCave1 = value;
			break;
		case 2:
			progressInCave2 = value;
			break;
		case 3:
			progressInCave3 = value;
			break;
		case 4:
			progressInCave4 = value;
			break;
		default:
			Debug.LogWarning ("Unknown cave index: " + index);
			break;
		}
	}
	
	public bool CaveFinished (int index)
	{
		switch (index) {
		case 1:
			return cave1Finished;
		case 2:
			return cave2Finished;
		case 3:
			return cave3Finished;
		case 4:
			return cave4Finished;
		default:
			Debug.LogWarning ("Unknown index " + index);
			return false;
		}
	}
	
	public void SetCaveFinished (int index, bool value)
	{
		switch (index) {
		case 1:
			cave1Finished = value;
			break;
		case 2:
			cave2Finished = value;
			break;
		case 3:
			cave3Finished = value;
			break;
		case 4:
			cave4Finished = value;
			break;
		default:
			Debug.LogWarning ("Unknown cave index: " + index);
			break;
		}
	}
	
	public int DaysToFinishCave (int index)
	{
		switch (index) {
		case 1:
			return daysToFinishCave1;
		case 2:
			return daysToFinishCave2;
		case 3:
			return daysToFinishCave3;
		case 4:
			return daysToFinishCave4;
		default:
			Debug.LogWarning ("Unknown index " + index);
			return 0;
		}
	}
	
	public void SetDaysToFinishCave (int index, int value)
	{
		switch (index) {
		case 1:
			daysToFinishCave1 = value;
			break;
		case 2:
			daysToFinishCave2 = value;
			break;
		case 3:
			daysToFinishCave3 = value;
			break;
		case 4:
			daysToFinishCave4 = value;
			break;
		default:
			Debug.LogWarning ("Unknown cave index: " + index);
			break;
		}
	}

	/// <summary>
	/// Goes through the LastCave setter, which accepts 1, and through the InCave and DayInCave
	/// properties so that the private flags are reset too.
	/// </summary>
	public void Clear() {
		LastCave = 1;
		
		InCave1 = false; InCave2 = false; InCave3 = false; InCave4 = false;
		
		DayInCave1 = false; DayInCave2 = false; DayInCave3 = false; DayInCave4 = false;
		
		daysElapsedInCave1 = 0;
		daysElapsedInCave2 = 0;
		daysElapsedInCave3 = 0;
		daysElapsedInCave4 = 0;
		
		progressInCave1 = 0;
		progressInCave2 = 0;
		progressInCave3 = 0;
		progressInCave4 = 0;
		
		cave1Finished = false;
		cave2Finished = false;
		cave3Finished =false;
		cave4Finished = false;
		
		daysToFinishCave1 = 0;
		daysToFinishCave2 = 0;
		daysToFinishCave3 = 0;
		daysToFinishCave4 = 0;
		
		essences = 0;
		
		chest2Upgrade = false;
		chest3Upgrade = false;
		chef2Upgrade = false;
		chef3Upgrade = false;
		food2Upgrade = false;
		food3Upgrade = false;
		gnome2Upgrade = false;
		gnome3Upgrade = false;
		gremlin2Upgrade = false;
		gremlin3Upgrade = false;
		troll2Upgrade = false;
		troll3Upgrade = false;
	}
}
