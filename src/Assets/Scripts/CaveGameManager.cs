/*
 * Runs the day and night cycle of one cave scene and its completion. Start subscribes to the
 * Clock's events: halfway triggers dusk in the GUI, near-finish plays a warning sound, and time-up
 * starts the night. Each phase change tells the audio, GUI and object managers, writes this cave's
 * phase and day count into SaveDataContainer a frame later, saves the chapter, and then raises
 * DayStarted or NightStarted. ChapterDone records completion and loads the next scene.
 */
using UnityEngine;
using System.Collections;

public class CaveGameManager : MonoBehaviour
{
	public delegate void DayNightHandler();
	public event DayNightHandler DayStarted;
	public event DayNightHandler NightStarted;

	public bool lastChapter = false;

	public int thisCaveIndex = 1;
	public int nextCaveIndex = 2;
	public string nextSceneName = "cinematicsName";

	private static CaveGameManager instance = null;
	
	/// <summary>
	/// Caches the first CaveGameManager found in the scene; if none exists it logs an error and
	/// returns null, and the search runs again on the next call.
	/// </summary>
	public static CaveGameManager GetInstance()
	{
		if (instance == null) 
		{
			instance = FindObjectOfType(typeof (CaveGameManager)) as CaveGameManager;
			if (instance == null)
			{
				Debug.LogError("No CaveGameManager found!");
			}
		}

		return instance;
	}

	public bool IsDay
	{
		get
		{
			return isDay;
		}
	}

	public bool IsNight
	{
		get
		{
			return !isDay;
		}
	}

	private bool isDay = true;

	private void Start()
	{
		Managers.Objects.Clock.GetComponent<Clock>().TimeIsUp += StartNight;
		Managers.Objects.Clock.GetComponent<Clock>().HalfWayThrough += StartDusk;
		Managers.Objects.Clock.GetComponent<Clock>().FinishIsNear += FinishIsNear;
	}
	
	private void FinishIsNear()
	{
		Managers.Audio.DayFinishes.Play();
	}

	public void StartNight()
	{
		StartCoroutine(StartNightCoroutine());
	}

	private IEnumerator StartNightCoroutine()
	{
		isDay = false;

		Managers.Audio.NightFall.Play();
		Managers.Gui.NightStarted();
		
		Managers.Objects.DragonManager.NightStarted();
		Managers.Objects.CreatureManager.NightStarted();

		// The hero manager and the chef are null-checked because a cave may have neither, while
		// the dragon and creature managers are called without a check.
		if (Managers.Objects.HeroManager != null)
		{
			Managers.Objects.HeroManager.NightStarted();
		}
		
		Managers.Food.Clear();

		Managers.Objects.SweepingFloor.GetComponent<SweepingFloorScript>().Sweep();

		if (Managers.Objects.Chef != null)
		{
			Managers.Objects.Chef.Sleep();
		}

		// Resets the per-night achievement counters, and counts one more day without a dragon
		// death each night.
		Managers.Objects.Achievements.GemsUsedInNight = 0;
		Managers.Objects.Achievements.MoneyEarnedInNight = 0;
		Managers.Objects.Achievements.NoDragonDeathInDays++;
		
		CursorManager.Instance.ShowDefaultCursor();

		// The save data, the save, the daily deal and the NightStarted event all follow one frame
		// after the managers above are notified.
		yield return 0;

		SaveDataContainer.Instance.SetInCave(thisCaveIndex, true);
		// Storing false here, and true in StartDayCoroutine, records which phase the cave was in
		// when saved.
		SaveDataContainer.Instance.SetDayInCave(thisCaveIndex, false);
		SaveDataContainer.Instance.SetDaysElapsedInCave(thisCaveIndex, Managers.Objects.DayCounter.Day);

		SaveGame();

		// A deal is picked at nightfall and resolved by ResolveDeal when the next day starts.
		DailyDealManager.Instance.SelectDailyDeal();

		if (NightStarted != null)
		{
			NightStarted();
		}
	}

	public void StartDay()
	{
		StartCoroutine(StartDayCoroutine());
	}

	private IEnumerator StartDayCoroutine()
	{
		isDay = true;

		Managers.Audio.Sunrise.Play();
		// Edit mode is left before the other managers hear that day has started.
		Managers.Objects.EditManager.ExitEditMode();
		Managers.Gui.DayStarted();
		
		Managers.Objects.DragonManager.DayStarted();
		if (Managers.Objects.HeroManager != null)
		{
			Managers.Objects.HeroManager.DayStarted();
		}
		Managers.Objects.CreatureManager.DayStarted();

		if (Managers.Objects.Chef != null)
		{
			Managers.Objects.Chef.WakeUp();
		}

		CursorManager.Instance.ShowDefaultCursor();

		yield return 0;
		
		SaveDataContainer.Instance.SetInCave(thisCaveIndex, true);
		SaveDataContainer.Instance.SetDayInCave(thisCaveIndex, true);
		SaveDataContainer.Instance.SetDaysElapsedInCave(thisCaveIndex, Managers.Objects.DayCounter.Day);

		SaveGame();

		DailyDealManager.Instance.ResolveDeal();

		if (DayStarted != null)
		{
			DayStarted();
		}
	}

	private void StartDusk()
	{
		Managers.Gui.DuskStarted();
	}

	public void SetProgressInCave(float progress)
	{
		SaveDataContainer.Instance.SetProgressInCave(thisCaveIndex, progress);
	}

	public void SaveGame()
	{
		GameUtils.SaveGameChapter(thisCaveIndex);
	}

	public bool IsThisCaveFinished()
	{
		return SaveDataContainer.Instance.CaveFinished(thisCaveIndex);
	}

	public void ChapterDone()
	{
		StartCoroutine(ChapterDoneCoroutine());
	}
	
	private IEnumerator ChapterDoneCoroutine()
	{
		// LastCave only ever grows: replaying cave 1 when LastCave is already 3 keeps 3, even
		// though nextCaveIndex is 2.
		if (nextCaveIndex > SaveDataContainer.Instance.LastCave)
		{
			SaveDataContainer.Instance.LastCave = nextCaveIndex;
		}

		SaveDataContainer.Instance.SetCaveFinished(thisCaveIndex, true);
		SaveDataContainer.Instance.SetDaysToFinishCave(thisCaveIndex, Managers.Objects.DayCounter.Day);

        // The final chapter marks the game completed and waits 3 seconds before the save and the
        // scene change.
        if(lastChapter)
        {
            Managers.Objects.Achievements.GameCompleted = true;

            yield return new WaitForSeconds(3);
        }

		SaveGame();

		yield return new WaitForSeconds(0.2f);

		// The scene is loaded by name, so nextSceneName must match a scene included in the build.
		Application.LoadLevel(nextSceneName);
	}

}
