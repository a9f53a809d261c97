/*
 * Plays chapter quests in the cave: briefing, progress, completion, rewards and the end of a
 * chapter. StartCave makes a profile in a new save folder before the cave starts, and the helpers
 * chain: NewCave closes the first briefing, and FirstQuestDone then completes the first money
 * quest. GemInChest adds gems the way the quests count them. The last test checks each reward
 * against the player state it changes.
 */
using System;
using System.IO;
using Game.Tests;
using UnityEngine;
using Xunit;

public class QuestTests
{
	/// <summary>
	/// Briefing is the path of the open briefing board; Complete is a whole command.
	/// </summary>
	const string Briefing = "QuestDisplayer/QuestBriefing(Clone)", Complete = "click QuestDisplayer/CompleteGroup/CompleteButton";

	// a new chapter 1 of the player "Ann", its first info board read
	static void StartCave()
	{
		// The save folder is set and created before the profile is made, and the same folder goes
		// to Play.Start.
		Engine.SavePath = Path.Combine(Path.GetTempPath(), "dragon-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.SavePath);
		SaveGameMaster.CreateProfile("Ann");
		SaveGameMaster.SetActiveProfile("Ann");
		Play.Start("Cave", Engine.SavePath);
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton");
	}

	// the same, and its first quest's briefing read
	static void NewCave()
	{
		StartCave();
		Play.Do("click " + Briefing + "/@OKButton");
	}

	static string Text(string path)
	{
		return Play.Find<SpriteText>(path).Text;
	}

	static float Bar()
	{
		return Play.Find<UIProgressBar>("QuestDisplayer/QuestFlag/ProgressBar").Value;
	}

	static bool CompleteShown()
	{
		return Play.Find<TransitionScript>("QuestDisplayer/CompleteGroup").IsShown;
	}

	// a gem of the prefab's kind put in the first cave chest, as a picked-up gem ends
	static GameObject GemInChest(GameObject prefab)
	{
		GameObject gem = (GameObject)UnityEngine.Object.Instantiate(prefab);
		gem.transform.parent = Managers.Objects.ChestManager.GetAllCaveChests()[0].transform;
		gem.GetComponent<GemPickUp>().enabled = false;
		// Announces the count change so the quest bar reacts without a pick-up.
		Managers.Objects.ChestManager.TriggerGemCountChanged();
		// Returned so a test can later tell whether completing the quest destroyed it.
		return gem;
	}

	// the first quest (100 gold, an info) done, the second briefed
	static void FirstQuestDone()
	{
		// 100 gold meets the first quest's goal exactly.
		Managers.Player.Money = 100;
		Play.Do(Complete, "click QuestDisplayer/RewardInfo(Clone)/@OKButton", "click " + Briefing + "/@OKButton");
	}

	[Fact]
	public void ANewChapterBriefsItsFirstQuestShowsItsProgressAndItsRewardBringsTheNext()
	{
		StartCave();
		Assert.Equal("Quest: earn 100 gold coins.", Text(Briefing + "/Text"));
		// The day can't start while the briefing is open.
		Assert.False(Play.Find<UIButton>("GUI/@StartDay").controlIsEnabled);
		Play.Do("click " + Briefing + "/@OKButton", "click QuestDisplayer/QuestFlag");
		Assert.True(Play.Find<UIButton>("GUI/@StartDay").controlIsEnabled);
		Assert.NotNull(GameObject.Find("QuestDisplayer/QuestFlag/IconPosition/MoneyQuestIcon(Clone)"));
		Assert.Equal("Quest: earn 100 gold coins.", Text("QuestDescription(Clone)/Text"));

		Managers.Player.Money = 60;
		Play.Do("wait 2");
		// 60 of 100 gold fills the bar to 0.6.
		Assert.Equal(0.6f, Bar(), 2);
		Assert.False(CompleteShown());
		Managers.Player.Money = 130;
		Play.Do("wait 1");
		// 130 gold is over the goal, so the bar stops at 1 and Complete shows.
		Assert.Equal(1f, Bar());
		Assert.True(CompleteShown());

		Play.Do(Complete);
		// Completing takes the goal: 130 - 100 leaves 30.
		Assert.Equal(30, Managers.Player.Money);
		Assert.Null(GameObject.Find("QuestDisplayer/QuestFlag/IconPosition/MoneyQuestIcon(Clone)"));
		Assert.StartsWith("The magic jewel", Text("QuestDisplayer/RewardInfo(Clone)/Text"));
		Play.Do("click QuestDisplayer/RewardInfo(Clone)/@OKButton");
		Assert.Null(GameObject.Find("QuestDisplayer/RewardInfo(Clone)"));
		Assert.Equal("Quest: gather 2 gems of your first dragon in your chests.", Text(Briefing + "/Text"));
		// One quest done sets chapter progress to 1/9, about 0.111.
		Assert.Equal(1f / 9, SaveDataContainer.Instance.ProgressInCave(1), 3);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// gems of the quest's kind count, others not; by day the complete button waits for the night; completing takes
	// the goal's gems, and the jewel's part flies to its place before the next quest
	[Fact]
	public void AGemsQuestCountsItsKindCompletesAtNightTakesItsGemsAndGivesAJewelPart()
	{
		NewCave();
		FirstQuestDone();
		GameObject first = GemInChest(Managers.Prefabs.gem1Prefab);
		GameObject other = GemInChest(Managers.Prefabs.gem2Prefab);
		Play.Do("wait 2");
		// Only the first-dragon gem counts: 1 of 2 gives 0.5, and the second-dragon gem is
		// ignored.
		Assert.Equal(0.5f, Bar(), 2);
		Play.Do("click GUI/@StartDay");
		GameObject second = GemInChest(Managers.Prefabs.gem1Prefab);
		// By day the second gem meets the goal, but Complete gives no reward yet.
		Play.Do("wait 1", Complete);
		Assert.True(CompleteShown());
		Assert.Null(GameObject.Find("QuestDisplayer/RewardJewel(Clone)"));

		// 30 s brings night, and Complete then destroys both counted gems.
		Play.Do("wait 30", Complete, "wait 0.1");
		Assert.True(first == null && second == null);
		// The other gem stays, so the chest shows 1 of 40.
		Assert.Equal("1/40", Text("GUI/@ChestProgresses/ChestProgress(Clone)/Gems"));
		Assert.NotNull(other);
		// After OK the jewel shows at 4 s, and at 8 s it is hidden with part A in its place.
		Play.Do("click QuestDisplayer/RewardJewel(Clone)/@OKButton", "wait 4");
		Assert.True(Play.Find<MagicJewelScript>("GUI/@MagicJewel").Shown);
		Play.Do("wait 4");
		Assert.False(Play.Find<MagicJewelScript>("GUI/@MagicJewel").Shown);
		Assert.NotNull(GameObject.Find("GUI/@MagicJewel/@JewelPosition/@A/MagicJewelPartA(Clone)"));
		Assert.Equal("Quest: earn 200 gold coins.", Text(Briefing + "/Text"));
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// the dragon's board unlocks it at once, but its OK waits for the egg to crack; a reopened chapter briefs its quest
	// again and keeps what was unlocked and gathered
	[Fact]
	public void ANewDragonsBoardOpensWhenItsEggCracksAndAReopenedChapterResumesItsQuest()
	{
		NewCave();
		FirstQuestDone();
		GemInChest(Managers.Prefabs.gem1Prefab);
		GemInChest(Managers.Prefabs.gem1Prefab);
		// No day was started, so it is still night and Complete pays at once; the briefing then
		// opens the 200-gold quest.
		Play.Do("wait 0.1", Complete, "click QuestDisplayer/RewardJewel(Clone)/@OKButton", "wait 8", "click " + Briefing + "/@OKButton");
		Managers.Player.Money = 200;
		Play.Do(Complete);
		const string board = "QuestDisplayer/RewardDragon2(Clone)";
		// The second dragon is enabled as soon as its reward board opens.
		Assert.True(Managers.Player.Dragon2Enabled);
		Assert.False(Play.Find<UIButton>(board + "/@OKButton").controlIsEnabled);
		// Five clicks on the egg enable OK and show the dragon.
		for (int i = 0; i < 5; i++)
			Play.Do("click " + board + "/@Egg2");
		Assert.True(Play.Find<UIButton>(board + "/@OKButton").controlIsEnabled);
		Assert.NotNull(GameObject.Find(board + "/Dragon"));
		Play.Do("click " + board + "/@OKButton");
		Assert.Equal("Quest: gather 2 gems of your first dragon in your chests.", Text(Briefing + "/Text"));

		// Reloading chapter 1 briefs the open quest again.
		GameUtils.LoadGameChapter(1);
		Play.Do("wait 2");
		Assert.Equal("Quest: gather 2 gems of your first dragon in your chests.", Text(Briefing + "/Text"));
		Play.Do("click " + Briefing + "/@OKButton", "click GUI/NightPanels/BuyPanel/Tab1Button");
		// Dragon 2 stays buyable, part A stays placed, and three quests done make progress 3/9.
		Assert.True(Play.Find<UIButton>("GUI/NightPanels/BuyPanel/Tab1/BuyDragon2").controlIsEnabled);
		Assert.NotNull(GameObject.Find("GUI/@MagicJewel/@JewelPosition/@A/MagicJewelPartA(Clone)"));
		Assert.Equal(3f / 9, SaveDataContainer.Instance.ProgressInCave(1), 3);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// the last part forges the jewel, finishes the chapter and opens the map
	[Fact]
	public void TheLastJewelPartFinishesTheChapterAndOpensTheMap()
	{
		NewCave();
		QuestManager quests = Managers.Objects.QuestManager;
		// Jumping to the last quest and saving makes the reload open that quest.
		quests.actualQuestIndex = quests.quests.Length - 1;
		Managers.Objects.CaveGameManager.SaveGame();
		GameUtils.LoadGameChapter(1);
		Play.Do("wait 2");
		Assert.Equal("Quest: earn 500 gold coins.", Text(Briefing + "/Text"));
		Managers.Player.Money = 500;
		// 500 gold completes it, and the jewel reward's OK starts the final forge.
		Play.Do("click " + Briefing + "/@OKButton", Complete, "click QuestDisplayer/RewardJewel(Clone)/@OKButton", "wait 7");
		Assert.NotNull(GameObject.Find("GUI/@MagicJewel/MagicJewelFinal(Clone)"));
		// At 7 s the final jewel shows and the cave is still loaded; 4 s later the map opens.
		Assert.Equal("Cave", Engine.LoadedLevel);
		Play.Do("wait 4");
		Assert.Equal("Map", Engine.LoadedLevel);
		Assert.True(SaveDataContainer.Instance.CaveFinished(1));
		Assert.Equal(1f, SaveDataContainer.Instance.ProgressInCave(1));
		// Finishing cave 1 opens cave 2.
		Assert.Equal(2, SaveDataContainer.Instance.LastCave);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// each chapter starts with what its quests unlock locked, and each reward gives what it names
	[Fact]
	public void EachRewardGivesWhatItNamesWhichItsChapterStartsWithout()
	{
		foreach (string scene in new[] { "Cave", "Cave2", "Cave3", "Cave4" }) {
			// Each chapter scene starts fresh in its own new folder.
			Play.Start(scene);
			Play.Do("wait 2");
			PlayerManager player = Managers.Player;
			foreach (AbstractQuest quest in Managers.Objects.QuestManager.quests) {
				AbstractReward reward = quest.GetComponent<AbstractReward>();
				// Maps each reward kind to a check of what it gives; kinds without a check are
				// skipped.
				Func<bool> given = null;
				if (reward is NewChefReward) given = () => player.ChefEnabled;
				if (reward is NewChestReward) given = () => player.ChestEnabled;
				if (reward is NewFoodRackReward) given = () => player.FoodRackEnabled;
				if (reward is NewGnomeReward) given = () => player.GnomeEnabled;
				if (reward is NewGremlinReward) given = () => player.GremlinEnabled;
				if (reward is NewTrollReward) given = () => player.TrollEnabled;
				if (reward is NewDragonReward) given = () => player.IsDragonEnabled(((NewDragonReward)reward).typeToEnabled);
				// Money counts once it reaches 500, and products only at exactly 8.
				if (reward is MoneyReward) given = () => player.Money >= 500;
				if (reward is ProductReward) given = () => player.ProductsAvailable == 8;
				if (given == null)
					continue;
				// The scene and reward type name the failing case.
				Assert.False(given(), scene + " " + reward.GetType().Name);
				reward.ApplyReward();
				Assert.True(given(), scene + " " + reward.GetType().Name);
			}
		}
		// The log holds output only since the last Play.Start, so this covers Cave4 alone.
		Assert.DoesNotContain("[error]", Play.Log);
	}
}
