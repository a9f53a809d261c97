/*
 * Waits for the save game to finish loading, then one more frame. It then enables the hover and
 * click triggers of each of the four cave buttons whose chapter the player has reached, and
 * deactivates the rest.
 */
using System.Collections;
using UnityEngine;

public class CaveButtons : MonoBehaviour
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
		this.RefreshCaveButtons();
		yield break;
	}

	public void RefreshCaveButtons()
	{
		this.RefreshCaveButton(1, this.caveButton1);
		this.RefreshCaveButton(2, this.caveButton2);
		this.RefreshCaveButton(3, this.caveButton3);
		this.RefreshCaveButton(4, this.caveButton4);
	}

	private void RefreshCaveButton(int chapterIndex, GameObject caveButton)
	{
		OnClickTrigger clickTrigger = caveButton.GetComponent<OnClickTrigger>();
		OnHoverTrigger hoverTrigger = caveButton.GetComponent<OnHoverTrigger>();
		// Reached means currently in that cave or LastCave at least this index: with LastCave 2,
		// buttons 1 and 2 work and 3 and 4 are deactivated unless the player is in one of those
		// caves.
		bool chapterReached = SaveDataContainer.Instance.IsInCave(chapterIndex) || SaveDataContainer.Instance.LastCave >= chapterIndex;
		hoverTrigger.SendTriggerOffManually();
		clickTrigger.deactivated = !chapterReached;
		hoverTrigger.deactivated = !chapterReached;
	}

	public GameObject caveButton1;

	public GameObject caveButton2;

	public GameObject caveButton3;

	public GameObject caveButton4;
}
