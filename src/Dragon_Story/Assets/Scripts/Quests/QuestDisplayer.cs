/*
 * Shows the current quest in the GUI by listening to QuestManager. It puts up the briefing board
 * when a quest starts, shows the quest flag and icon once the briefing is confirmed, feeds
 * progress to the bar, and shows a complete button when progress reaches 1. Clicking that button
 * resolves the quest; if there is a reward, its display stays up until it raises RewardDone, and
 * then QuestManager applies the reward and moves on. The complete button only works at night, and
 * its particles only emit at night while the button is shown. The night GUI is disabled while a
 * briefing or reward board is open.
 */
using UnityEngine;

public class QuestDisplayer : MonoBehaviour {
	public GameObject completeGroup;
	public GameObject completeButton;
	public GameObject completeParticles;
	public GameObject progressBar;
	public GameObject questFlag;
	public GameObject questIconPosition;
	
	private GameObject currentBriefing;
	private GameObject currentReward;
	public GameObject descriptionPrefab;
	public Vector3 descriptionOffset = Vector3.zero;
	
	private GameObject currentIcon;

	void Start() {
		Managers.Objects.QuestManager.QuestStarted += new QuestManager.QuestHandler(QuestStarted);
		Managers.Objects.QuestManager.QuestProgressChanged += new QuestManager.QuestProgressChangedHandler(QuestProgressChangedListener);
		Managers.Objects.QuestManager.RewardStarted += new QuestManager.RewardHandler(RewardStarted);
		
		Managers.Objects.QuestManager.ShowQuestDescriptionRequest += new QuestManager.ShowQuestDescriptionRequestHandler(ShowQuestDescription);
		
		completeButton.GetComponentInChildren<ObjectClickedScript>().ObjectClicked += new ObjectClickedScript.ObjectClickedHandler(CompleteClicked);
		
		Managers.Objects.CaveGameManager.DayStarted += new CaveGameManager.DayNightHandler(DayStarted);
		Managers.Objects.CaveGameManager.NightStarted += new CaveGameManager.DayNightHandler(NightStarted);
		
		HideCompleteButton();
	}
	
	private void QuestStarted(AbstractQuest quest) {
		currentBriefing = Managers.Objects.QuestManager.GetBriefingDisplay();
		currentBriefing.transform.parent = transform;
		currentBriefing.transform.localPosition = Vector3.zero;
		
		currentBriefing.transform.FindChild("@OKButton").GetComponent<ObjectClickedScript>().ObjectClicked += new ObjectClickedScript.ObjectClickedHandler(BriefingOKClicked);
		
		Managers.Gui.DisableNightGUI();
	}
	
	private void RewardStarted(AbstractReward reward) {
		currentReward = (reward == null)?null:reward.GetRewardDisplay();
		
		if(currentReward != null) {
			currentReward.transform.parent = transform;
			currentReward.transform.localPosition = Vector3.zero;
			
			// ApplyRewardImmediately runs as the board appears; ApplyReward runs later, through
			// RewardDone and QuestManager.ResolveReward.
			reward.RewardDone += new AbstractReward.RewardHandler(RewardDone);
			reward.ApplyRewardImmediately();
			
			Managers.Gui.DisableNightGUI();
		}
	}
	
	private void BriefingOKClicked() {
		Managers.Gui.EnableNightGUI();
		
		Destroy(currentBriefing);
		
		ShowQuestFlag();
		ShowQuestIcon();
		
		Managers.Objects.QuestManager.TriggerQuestBriefingDone();
	}

	private void CompleteClicked() {
		// The button is hidden before resolving because resolving a quest without a reward starts
		// the next quest, whose progress events may show the button again.
		HideCompleteButton();
		Managers.Objects.QuestManager.ResolveQuest();
		
		HideQuestFlag();
		HideQuestIcon();
	}
	
	private void RewardDone() {
		Managers.Gui.EnableNightGUI();
		
		Destroy(currentReward);
		Managers.Objects.QuestManager.ResolveReward();
	}
	
	private void ShowCompleteButton() {
		if(!completeGroup.GetComponent<TransitionScript>().IsShown) {
			completeGroup.GetComponent<TransitionScript>().Show();
			Managers.Audio.QuestDone.Play();
		}
		
		// A button shown during the day still appears, but it stays disabled until NightStarted
		// enables it.
		completeButton.GetComponent<UIButton>().controlIsEnabled= Managers.Objects.CaveGameManager.IsNight;
		
		StartCompleteEmit();
	}
	private void HideCompleteButton() {
		if(completeGroup.GetComponent<TransitionScript>().IsShown) {
			completeGroup.GetComponent<TransitionScript>().Hide();
		}
		
		StopCompleteEmit();
	}
	
	private void StartCompleteEmit() {
		// Emits only when it is night and the complete group is shown, so a night starting without
		// a finished quest stays quiet.
		completeParticles.GetComponent<ParticleEmitter>().emit = Managers.Objects.CaveGameManager.IsNight && completeGroup.GetComponent<TransitionScript>().IsShown;	
	}
	private void StopCompleteEmit() {
		completeParticles.GetComponent<ParticleEmitter>().emit = false;
	}
	
	private void ShowQuestFlag() {
		questFlag.GetComponent<TransitionScript>().Show();
	}
	private void HideQuestFlag() {
		questFlag.GetComponent<TransitionScript>().Hide();
		completeParticles.GetComponent<ParticleEmitter>().emit = false;
	}

	private void QuestProgressChangedListener(float progress) {
		progressBar.GetComponent<ProgressBarFiller>().SetValueGradually(progress);
		
		// Progress at or above 1 means the quest is complete; any lower value, such as the 0 sent
		// when a new quest starts, hides the button.
		if (progress >= 1) {
			ShowCompleteButton();	
		} else {
			HideCompleteButton();
		}
	}
	
	private void DayStarted() {
		completeButton.GetComponent<UIButton>().controlIsEnabled = false;
		StopCompleteEmit();
	}
	private void NightStarted() {
		completeButton.GetComponent<UIButton>().controlIsEnabled = true;
		StartCompleteEmit();
	}
	
	private void ShowQuestDescription(string descriptionKey) {
		GameObject descGO = GameObject.Instantiate(descriptionPrefab, descriptionOffset, Quaternion.identity) as GameObject;
		descGO.GetComponentInChildren<SpriteText>().Text = Languages.Instance.GetLocalizedString(descriptionKey);
		
		Destroy(descGO, 3f);
	}
	
	private void ShowQuestIcon() {
		currentIcon = Managers.Objects.QuestManager.GetIcon();
		
		currentIcon.transform.parent = questIconPosition.transform;
		currentIcon.transform.localPosition = Vector3.zero;
	}
	private void HideQuestIcon() {
		Destroy(currentIcon);		
	}
}
