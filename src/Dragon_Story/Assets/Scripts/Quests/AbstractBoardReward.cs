/*
 * A reward shown as a board, instantiated from rewardPrefab at the origin. When the board has an
 * @OKButton child, that button gets click sounds and clicking it raises RewardDone. The show-board
 * sound plays every time a display is made.
 */
using UnityEngine;

public abstract class AbstractBoardReward : AbstractReward {
	public GameObject rewardPrefab;
	
	public override GameObject GetRewardDisplay() {
		GameObject rewardGO = GameObject.Instantiate(rewardPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		
		Transform okButtonTransform = rewardGO.transform.FindChild("@OKButton");
		if(okButtonTransform!=null) {
			okButtonTransform.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
			okButtonTransform.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;
			okButtonTransform.GetComponent<ObjectClickedScript>().ObjectClicked += new ObjectClickedScript.ObjectClickedHandler(TriggerRewardDone);
		}
		
		Managers.Audio.ShowBoard.Play();
		
		return rewardGO;
	}
}
