/*
 * Steps through the quests array in order, using actualQuestIndex as the current quest, with -1
 * before the first. Starting a quest hooks its progress, announces it and saves the cave progress.
 * Resolving a quest either starts the next one or, when the quest has a reward, raises
 * RewardStarted and waits for ResolveReward. Past the last quest it records full progress, saves
 * and raises AllQuestsDone.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour {

	public delegate void QuestProgressChangedHandler(float progress);
	public event QuestProgressChangedHandler QuestProgressChanged;
	
	public delegate void QuestHandler(AbstractQuest quest);
	public event QuestHandler QuestStarted;
	
	public delegate void RewardHandler(AbstractReward reward);
	public event RewardHandler RewardStarted;
	
	public delegate void AllQuestsDoneHandler();
	public event AllQuestsDoneHandler AllQuestsDone;
	
	public delegate void QuestBriefingDoneHandler(int i);
	public event QuestBriefingDoneHandler QuestBriefingDone;
	
	public delegate void ShowQuestDescriptionRequestHandler(string descriptionKey);
	public event ShowQuestDescriptionRequestHandler ShowQuestDescriptionRequest;
		
	private float currentProgress;
	
	public AbstractQuest[] quests;
	public int actualQuestIndex = -1;
	
	private static QuestManager instance = null;
	
	public static QuestManager GetInstance() {
		if(instance == null) {
			instance = FindObjectOfType(typeof(QuestManager)) as QuestManager;
			if(instance == null) {
				Debug.LogError("No QuestManager found!");
			}
		}
		return instance;
	}
	
	public float CurrentQuestProgress {
		get {
			return currentProgress;
		}
	}
	
	/// <summary>
	/// Steps the index back by one so that StartNextQuest restarts the current quest: 2 becomes 1
	/// and then 2 again. At -1 it stays -1, and quest 0 starts.
	/// </summary>
	public void RestoreQuest() {
		if(Managers.Objects.CaveGameManager.IsThisCaveFinished()) {
			return;
		}
		
		actualQuestIndex--;
		if(actualQuestIndex < -1) {
			actualQuestIndex = -1;
		}
		StartNextQuest();
	}
	
	public void StartNextQuest() {
		if(actualQuestIndex < quests.Length - 1) {
			actualQuestIndex++;
			quests[actualQuestIndex].QuestProgressChanged += new QuestProgressChangedHandler(QuestProgressChangedListener);
			quests[actualQuestIndex].QuestStarted();
			QuestStarted(quests[actualQuestIndex]);
			// Progress is the number of quests before this one over the total, so starting index 2
			// of 4 gives 0.5.
			Managers.Objects.CaveGameManager.SetProgressInCave( actualQuestIndex / (float)quests.Length );
			Managers.Objects.CaveGameManager.SaveGame();
		}
		else {

			// All quests are done
			Managers.Objects.CaveGameManager.SetProgressInCave( 1 );
			Managers.Objects.CaveGameManager.SaveGame();
			if(AllQuestsDone != null) AllQuestsDone();
		}
	}
	
	public void ResolveQuest() {
		quests[actualQuestIndex].ResolveQuest();
		
		if(quests[actualQuestIndex].Reward == null) {
			StartNextQuest();
		}
		else {
			RewardStarted(quests[actualQuestIndex].Reward);
		}
	}
	
	public void ResolveReward() {
		quests[actualQuestIndex].ResolveReward();
		
		StartNextQuest();
	}
	
	public void TriggerQuestBriefingDone() {
		if(QuestBriefingDone != null) QuestBriefingDone(actualQuestIndex);
		
		quests[actualQuestIndex].QuestBriefingDone();
	}
	
	public GameObject GetBriefingDisplay() {
		return quests[actualQuestIndex].GetBriefingDisplay();
	}
	public GameObject GetIcon() {
		return quests[actualQuestIndex].GetIcon();
	}
	
	private void QuestProgressChangedListener(float progress) {
		// Stored clamped to 0..1, while listeners receive the value as the quest reported it.
		currentProgress = Mathf.Clamp01(progress);
		
		QuestProgressChanged(progress);
	}
	
	public void ShowQuestDescription() {
		// Only asks for a description while the index points inside the array.
		if(actualQuestIndex<quests.Length && actualQuestIndex>=0) {
			if(ShowQuestDescriptionRequest != null) ShowQuestDescriptionRequest(quests[actualQuestIndex].descriptionKey);
		}
	}
}
