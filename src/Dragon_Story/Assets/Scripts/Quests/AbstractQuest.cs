/*
 * Base for quests. In Start it caches the reward component and a ManualTrigger named briefingDone.
 * It reports progress through QuestProgressChanged and builds briefing and icon objects from
 * prefabs. Subclasses start and stop their own tracking in OnQuestStarted and OnResolveQuest and
 * push progress by calling TriggerQuestProgressChanged.
 */
using UnityEngine;

public abstract class AbstractQuest : MonoBehaviour {
	
	// Chapter of the game
	public int chapter = 1;
	
	public event QuestManager.QuestProgressChangedHandler QuestProgressChanged;
	
	public string descriptionKey;
	
	public GameObject briefingPrefab;
	public GameObject icon;
	
	public bool saveAtAssignation = false;
	public int saveSlot = 0;
	
	private AbstractReward reward;
	
	public AbstractReward Reward {
		get {
			return reward;
		}
	}
	
	private ManualTrigger briefingDoneTrigger;
	
	protected void TriggerQuestProgressChanged(float progress) {
		if(QuestProgressChanged != null) QuestProgressChanged(progress);
	}
	
	void Start() {
		// The reward is any AbstractReward on the same GameObject; if there is none, the quest has
		// no reward.
		reward = gameObject.GetComponent<AbstractReward>();
		
		ManualTrigger[] triggers = GetComponents<ManualTrigger>();
		foreach(ManualTrigger t in triggers) {
			// If several triggers carry this name, the last one found wins.
			if(t.triggerName.Equals("briefingDone")) {
				briefingDoneTrigger = t;
			}
		}
	}
	
	public void QuestStarted() {
		// Progress is reset to 0 before the subclass starts tracking, and the subclass may then
		// report its current value at once.
		QuestProgressChanged(0);
		OnQuestStarted();
	}
	
	public void QuestBriefingDone() {
		if(briefingDoneTrigger != null) briefingDoneTrigger.SendTriggerOnManually();
	}
	
	public void ResolveQuest() {
		// Step 1: resolve quest
		// Step 2: Reward.ApplyReward() will be called by the QuestDisplayer when the reward prize is visualized
		OnResolveQuest();
	}
	
	public void ResolveReward() {
		if(Reward != null) Reward.ApplyReward();
	}
	
	public GameObject GetBriefingDisplay() {
		GameObject briefingGO = GameObject.Instantiate(briefingPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		
		// Unlike the reward board, the briefing's OK button only gets sounds here; its click is
		// wired by the code that shows the briefing.
		Transform okButtonTransform = briefingGO.transform.FindChild("@OKButton");
		if(okButtonTransform!=null) {
			okButtonTransform.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
			okButtonTransform.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;
		}
		
		Managers.Audio.ShowBoard.Play();
		
		return briefingGO;
	}
	public GameObject GetIcon() {
		return GameObject.Instantiate(icon, Vector3.zero, Quaternion.identity) as GameObject;
	}
	
	public abstract void UpdateProgress();
	
	protected abstract void OnQuestStarted();
	protected abstract void OnResolveQuest();
}
