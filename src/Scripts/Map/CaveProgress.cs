/*
 * Waits for the save game to finish loading and one frame to pass. It then animates two bars for
 * one chapter's cave, progress and remaining days toward expert, and shows them only when that
 * chapter has been reached.
 */
using System.Collections;
using UnityEngine;

public class CaveProgress : MonoBehaviour
{
	private void Start()
	{
		SaveGameManager.instance.CallWhenDoneLoading(new SaveGameManager.FinishedLoadingDelegate(this.LoadingDone));
	}

	private void LoadingDone()
	{
		base.StartCoroutine(this.LoadingDoneCoroutine());
	}

	private IEnumerator LoadingDoneCoroutine()
	{
		yield return 0;
		this.RefreshProgresses();
		this.RefreshVisibility();
		yield break;
	}

	private void RefreshProgresses()
	{
		// Each bar is set instantly to a start value and then filled gradually, so every refresh
		// animates progress up from empty and expert down from full.
		this.caveProgress.SetValueInstantly(0f);
		this.caveProgress.SetValueGradually(SaveDataContainer.Instance.ProgressInCave(this.chapterIndex));
		int daysElapsed = SaveDataContainer.Instance.DaysElapsedInCave(this.chapterIndex);
		// Share of days left: 10 days elapsed with maxDaysToExpert 50 gives 1 - 10/50 = 0.8.
		float value = 1f - (float)daysElapsed / (float)this.maxDaysToExpert;
		this.expertProgress.SetValueInstantly(1f);
		this.expertProgress.SetValueGradually(value);
	}

	private void RefreshVisibility()
	{
		bool chapterReached = SaveDataContainer.Instance.IsInCave(this.chapterIndex) || SaveDataContainer.Instance.LastCave >= this.chapterIndex;
		if (chapterReached)
		{
			this.caveProgress.gameObject.SetActiveRecursively(true);
			this.expertProgress.gameObject.SetActiveRecursively(true);
		}
		else
		{
			this.caveProgress.gameObject.SetActiveRecursively(false);
			this.expertProgress.gameObject.SetActiveRecursively(false);
		}
	}

	public ProgressBarFiller caveProgress;

	public ProgressBarFiller expertProgress;

	public int chapterIndex = 1;

	public int maxDaysToExpert = 50;
}
