/*
 * A reward that shows a board and, once the board's OK button is clicked, plays a timed sequence
 * that flies a jewel piece into the shared magic jewel, firing named ManualTriggers at set points.
 * Start caches the triggers named show, collect, forge and fullShow, and any missing one is
 * skipped. The piece is handed over inside the sequence, so ApplyReward and ApplyRewardImmediately
 * do nothing. For PART_E the sequence goes on to show the finished jewel and end the chapter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagicJewelReward : AbstractReward {
	public GameObject rewardBoardPrefab;
	private GameObject rewardBoard;
	
	public GameObject magicJewelPreviewPrefab;
	public MagicJewelScript.MAGIC_JEWEL_PART part;

	private ManualTrigger showTrigger;
	private ManualTrigger collectTrigger;
	private ManualTrigger forgeTrigger;
	private ManualTrigger fullShowTrigger;
	
	public float timeShowJewelNoBackground = 3;
	public float timeShowJewelWithBackground = 0.5f;
	public float timeScaleJewel = 1;
	public float timeShowJewelScaled = 0.5f;
	public float timeForNextQuest = 1.3f;
	public float timeBeforeFinalImage = 1.0f;
	public float timeFinalImageBeforeScale = 1.0f;
	public float timeHideWhileScale = 0.5f;
	public float timeFinalScale = 1f;
	public float timeFinalFullShown = 2.0f;
	
	void Start() {
		ManualTrigger[] triggers = GetComponents<ManualTrigger>();
		foreach(ManualTrigger t in triggers) {
			if(t.triggerName.Equals("show")) {
				showTrigger = t;
			}
			if(t.triggerName.Equals("collect")) {
				collectTrigger = t;
			}
			if(t.triggerName.Equals("forge")) {
				forgeTrigger = t;
			}
			if(t.triggerName.Equals("fullShow")) {
				fullShowTrigger = t;
			}
		}
	}
	
	public override GameObject GetRewardDisplay() {
		rewardBoard = GameObject.Instantiate(rewardBoardPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		
		Transform okButtonTransform = rewardBoard.transform.FindChild("@OKButton");
		if(okButtonTransform!=null) {
			okButtonTransform.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
			okButtonTransform.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;
			okButtonTransform.GetComponent<ObjectClickedScript>().ObjectClicked += new ObjectClickedScript.ObjectClickedHandler(RewardBoardDone);
		}
		
		Managers.Audio.ShowBoard.Play();
		
		return rewardBoard;
	}
	
	/// <summary>
	/// Runs from the board's OK button instead of raising RewardDone, so RewardDone waits until the
	/// jewel sequence has played.
	/// </summary>
	private void RewardBoardDone() {
		Destroy(rewardBoard);
		
		ShowMagicJewelPreview();
	}
	
	private void ShowMagicJewelPreview() {
		StartCoroutine( ShowMagicJewelPreviewCoroutine() );
	}

	/// <summary>
	/// With the default times: show fires at 0 s, the jewel background appears at 3 s, the piece
	/// scales to 0.666 and moves to its slot from 3.5 s to 4.5 s, collect fires at 4.5 s, and the
	/// piece is acquired at 5 s. Other parts then hide the jewel and raise RewardDone at 6.3 s.
	/// PART_E shows the final sprite at 6 s, hides the jewel and raises RewardDone at 7.5 s, fires
	/// fullShow at 8 s and ends the chapter at 10 s.
	/// </summary>
	private IEnumerator ShowMagicJewelPreviewCoroutine() {
		MagicJewelScript mJewel = Managers.Objects.MagicJewel.GetComponent<MagicJewelScript>();
		
		GameObject magicJewelGO = GameObject.Instantiate(magicJewelPreviewPrefab) as GameObject;
		GameObject particles = GameObject.Instantiate(Managers.Prefabs.magicJewelParticles) as GameObject;
		// The particles sit at the preview's position, one unit lower on z.
		Vector3 particlePosition = new Vector3(magicJewelGO.transform.transform.position.x,magicJewelGO.transform.transform.position.y,magicJewelGO.transform.transform.position.z-1.0f);
		particles.transform.position = particlePosition;
		
		if(showTrigger != null) showTrigger.SendTriggerOnManually();
		
		yield return new WaitForSeconds(timeShowJewelNoBackground);
		
		mJewel.Show();
		
		yield return new WaitForSeconds(timeShowJewelWithBackground);
		
		iTween.ScaleTo(magicJewelGO, iTween.Hash("scale", new Vector3(0.666f,0.666f,0.666f), "time", timeScaleJewel, "easeType", iTween.EaseType.easeInExpo));
		iTween.MoveTo(magicJewelGO, iTween.Hash("position", mJewel.GetJewelPosition(part), "time", timeScaleJewel, "easeType", iTween.EaseType.easeInExpo));
	
		yield return new WaitForSeconds(timeScaleJewel);
		
		if(collectTrigger != null) collectTrigger.SendTriggerOnManually();
		
		yield return new WaitForSeconds(timeShowJewelScaled);
		
		mJewel.AcquireJewel(magicJewelGO,part);
		
		if(part == MagicJewelScript.MAGIC_JEWEL_PART.PART_E) {
			yield return new WaitForSeconds(timeBeforeFinalImage);
			
			GameObject finalJewel = mJewel.ShowMagicJewelFinalSprite();
			
			if(forgeTrigger != null) forgeTrigger.SendTriggerOnManually();
			
			yield return new WaitForSeconds(timeFinalImageBeforeScale);

			iTween.ScaleTo(finalJewel, iTween.Hash("scale", new Vector3(1,1,1), "time", timeFinalScale, "easeType", iTween.EaseType.easeInExpo));
			iTween.MoveTo(finalJewel, iTween.Hash("position", new Vector3(0,2,-5), "time", timeFinalScale, "easeType", iTween.EaseType.easeInExpo));
			
			yield return new WaitForSeconds(timeHideWhileScale);
			
			mJewel.Hide();
			TriggerRewardDone();
			
			// Waits out the rest of the final scale, so fullShow fires as that tween ends: 1 - 0.5
			// = 0.5 s with the defaults.
			yield return new WaitForSeconds(timeFinalScale-timeHideWhileScale);
			
			if(fullShowTrigger != null) fullShowTrigger.SendTriggerOnManually();
			
			yield return new WaitForSeconds(timeFinalFullShown);
			
			Managers.Objects.CaveGameManager.ChapterDone();
		}
		else {
			mJewel.Hide();
			
			yield return new WaitForSeconds(timeForNextQuest);
			
			TriggerRewardDone();
		}
	}
	
	public override void ApplyReward() {
	}
	
	public override void ApplyRewardImmediately() {
	}
}
