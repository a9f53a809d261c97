// The host's builder of the cave's quests, rewards and magic jewel: the chapter's quests on objects under the
// QuestManager (each a MakeMoneyQuest or MakeGemsQuest with its briefing board, its icon and its reward), the reward
// boards, the QuestDisplayer (progress bar, quest flag showing the description, complete button) and the magic jewel
// GUI with the places of its five parts.
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		// what each chapter's quests unlock (locked when the chapter starts; dragons 2 and 3 always are); the five parts
		// of the chapter's magic jewel come between them, the last (E) finishing the chapter
		static readonly string[][] chapterRewards = {
			new[] { "Info", "Dragon2", "Product", "Dragon3" },
			new[] { "Troll", "Dragon2", "Gremlin", "Dragon3" },
			new[] { "Chef", "Dragon2", "FoodRack", "Dragon3", "Chest" },
			new[] { "Gnome", "Dragon2", "Money", "Dragon3" },
		};

		static partial void AddQuestParts()
		{
			string[] unlocks = chapterRewards[chapter - 1];
			// Each flag is off only in the chapter whose rewards unlock that item: trolls and
			// gremlins in 2, stuff in 3 (Chef, FoodRack, Chest), gnomes in 4.
			initialization.trollEnabled = initialization.gremlinEnabled = chapter != 2;
			initialization.stuffEnabled = chapter != 3;
			initialization.gnomeEnabled = chapter != 4;

			GameObject moneyIcon = Prefab("MoneyQuestIcon"), gemsIcon = Prefab("GemsQuestIcon");
			GameObject[] parts = AddMagicJewel();
			GameObject jewelBoard = QuestBoard("RewardJewel", "rewardJewel");
			List<AbstractQuest> quests = new List<AbstractQuest>();
			// Quests alternate an unlock and a jewel part while unlocks last, then give only jewel
			// parts. Chapter 1 gets nine quests and chapter 3 ten, and the last is always part E.
			for (int i = 0; i < 5; i++) {
				if (i < unlocks.Length)
					Reward(NewQuest(quests, moneyIcon, gemsIcon), unlocks[i]);
				// The jewel reward goes on the new quest's own object, next to any unlock reward
				// added before it.
				MagicJewelReward jewel = Add<MagicJewelReward>(NewQuest(quests, moneyIcon, gemsIcon).gameObject);
				jewel.rewardBoardPrefab = jewelBoard;
				jewel.magicJewelPreviewPrefab = parts[i];
				jewel.part = (MagicJewelScript.MAGIC_JEWEL_PART)i;
			}
			questManager.quests = quests.ToArray();
			AddQuestDisplayer();
		}

		// the next quest of the chapter, under the QuestManager: earning money and gathering gems of the first dragon in turn
		static AbstractQuest NewQuest(List<AbstractQuest> quests, GameObject moneyIcon, GameObject gemsIcon)
		{
			int n = quests.Count;
			GameObject go = Obj("Quest" + (n + 1), questManager.gameObject);
			AbstractQuest quest;
			// Even positions are money quests and odd ones gem quests, so the kinds alternate,
			// starting with money.
			if (n % 2 == 0) {
				MakeMoneyQuest money = Add<MakeMoneyQuest>(go);
				// Quest 1 needs 100, quest 3 needs 200, and so on up to 500 for quest 9.
				money.moneyGoal = 100 * (n / 2 + 1);
				// The key is built from the goal (questMoney300, questGems3), so every goal
				// reached needs its own localized text.
				money.descriptionKey = "questMoney" + money.moneyGoal;
				money.icon = moneyIcon;
				quest = money;
			} else {
				MakeGemsQuest gems = Add<MakeGemsQuest>(go);
				// The gem quests at counts 1, 3, 5, 7 and 9 get goals 2, 2, 3, 3 and 4.
				gems.gemsGoal = 2 + n / 4;
				// gemPrefabs must already be filled when this runs; Build calls AddGemParts before
				// AddQuestParts.
				gems.type = gemPrefabs[0][0].GetComponent<GemScript>().type;
				gems.descriptionKey = "questGems" + gems.gemsGoal;
				gems.icon = gemsIcon;
				quest = gems;
			}
			quest.chapter = chapter;
			quest.briefingPrefab = QuestBoard("QuestBriefing", quest.descriptionKey);
			quests.Add(quest);
			return quest;
		}

		// the reward of a quest that unlocks something (or gives money, products, an info), with its board
		static void Reward(AbstractQuest quest, string kind)
		{
			GameObject go = quest.gameObject;
			AbstractBoardReward reward;
			switch (kind) {
			case "Info": reward = Add<InfoReward>(go); break;
			case "Money": MoneyReward money = Add<MoneyReward>(go); money.moneyToReward = 500; reward = money; break;
			case "Product": reward = Add<ProductReward>(go); break;
			case "Chef": reward = Add<NewChefReward>(go); break;
			case "Chest": reward = Add<NewChestReward>(go); break;
			case "FoodRack": reward = Add<NewFoodRackReward>(go); break;
			case "Gnome": reward = Add<NewGnomeReward>(go); break;
			case "Gremlin": reward = Add<NewGremlinReward>(go); break;
			case "Troll": reward = Add<NewTrollReward>(go); break;
			// Any other kind, Dragon2 and Dragon3 included, gets a dragon reward; its board is
			// "Reward" plus the kind.
			default: reward = Add<NewDragonReward>(go); break;
			}
			reward.rewardPrefab = QuestBoard("Reward" + kind, "reward" + kind);
			NewItemReward item = reward as NewItemReward;
			if (item == null)
				return;
			// a new item's board brings in the buy tab that holds it
			item.panelManager = buyPanel.GetComponent<UIPanelManager>();
			// Tabs follow how AddBuyPanel fills them: dragons in Tab1, chef, chest and food rack
			// in Tab2, and any other kind in Tab3.
			string tab = kind.StartsWith("Dragon") ? "Tab1" : kind == "Chef" || kind == "Chest" || kind == "FoodRack" ? "Tab2" : "Tab3";
			item.panel = buyPanel.transform.Find(tab).GetComponent<UIPanelBase>();
			NewDragonReward dragon = item as NewDragonReward;
			if (dragon != null)
				DragonRewardBoard(dragon, kind == "Dragon2" ? CHAPTER_DRAGON_ORDER.SECOND : CHAPTER_DRAGON_ORDER.THIRD);
		}

		// a new dragon's board: an egg to crack (its arrow) shows the dragon, then the OK button and the arrow to its buy button
		static void DragonRewardBoard(NewDragonReward reward, CHAPTER_DRAGON_ORDER order)
		{
			reward.typeToEnabled = order;
			GameObject board = reward.rewardPrefab;
			// QuestBoard named the OK button @OKButton. Under another name, Find returns null and
			// this line throws.
			Add<MeshRenderer>(board.transform.Find("@OKButton").gameObject);
			GameObject egg = Obj("@Egg2", board, 0, -1, 0);
			EggScript eggScript = Add<EggScript>(egg);
			eggScript.preview = true;
			// One Animation serves both the poke and the hatch.
			eggScript.animPokeEgg = eggScript.animHatch = Add<Animation>(egg);
			eggScript.dragonPrefab = Obj("Dragon", board, 0, -1, 0);
			Localized("Text", Obj("@CrackEggArrow", board, 0, 1, 0), "crackEgg");
			Add<MeshRenderer>(Obj("Arrow", Obj("@ItemArrow", board, -8, -6, 0)));
		}

		// a board with its text and the OK button that the quest scripts look for
		static GameObject QuestBoard(string name, string textKey)
		{
			GameObject board = Prefab(name);
			Localized("Text", board, textKey);
			UIButton ok = Button("@OKButton", board, null, null);
			Add<ObjectClickedScript>(ok.gameObject);
			Localized("Label", ok.gameObject, "ok");
			return board;
		}

		// the magic jewel, out of sight until shown (the ManualTrigger slides it in and out): its button, the places of
		// its parts and the forged jewel; returns the five parts (kept with the saved game once acquired)
		static GameObject[] AddMagicJewel()
		{
			GameObject jewel = gui.transform.Find("@MagicJewel").gameObject;
			// It starts at its off end, y -14, so it stays below the view until slid to y 0.
			jewel.transform.localPosition = new Vector3(0, -14, -4);
			Add<ManualTrigger>(jewel);
			TransitionAction slide = Add<TransitionAction>(jewel);
			slide.endPositionOn = new Vector3(0, 0, -4);
			slide.endPositionOff = new Vector3(0, -14, -4);
			slide.timeOn = slide.timeOff = 0.5f;
			Localized("Label", Button("@Button", jewel, null, null).gameObject, "magicJewel");
			MagicJewelScript script = Add<MagicJewelScript>(jewel);
			script.magicJewelFinalSpritePrefab = Prefab("MagicJewelFinal");
			Add<MeshRenderer>(script.magicJewelFinalSpritePrefab);
			script.magicJewelFinalSpriteScale = new Vector3(0.666f, 0.666f, 0.666f);
			GameObject places = Obj("@JewelPosition", jewel);
			GameObject[] parts = new GameObject[5];
			for (int i = 0; i < 5; i++) {
				string letter = "ABCDE".Substring(i, 1);
				// The places sit 2 apart, from A at x -4 to E at x 4.
				Obj("@" + letter, places, -4 + 2 * i, 0, -0.1f);
				parts[i] = Prefab("MagicJewelPart" + letter);
				Add<MeshRenderer>(parts[i]);
			}
			savedPrefabs.AddRange(parts);
			prefabs.magicJewelParticles = ShortLived("MagicJewelParticles", 3f, false);
			Add<ParticleEmitter>(prefabs.magicJewelParticles);
			return parts;
		}

		// the current quest's display: briefing and reward boards in the middle, the flag with the quest's icon (a click
		// shows its description), the progress bar, and the complete button that appears when the goal is reached; out of
		// the GUI, whose buttons GUIManager turns off while a board is up
		static void AddQuestDisplayer()
		{
			// This has no parent, which keeps it out of the GUI.
			GameObject go = Obj("QuestDisplayer", null, 0, 0, -3);
			QuestDisplayer displayer = Add<QuestDisplayer>(go);
			displayer.questFlag = Obj("QuestFlag", go, -11, 7, 0);
			TransitionScript flag = Add<TransitionScript>(displayer.questFlag);
			flag.showAtStart = false;
			Slide(flag, new Vector3(-11, 11, 0), new Vector3(-11, 7, 0));
			flag.timeShow = flag.timeHide = 0.5f;
			// It is placed at its hide end now, so with showAtStart off it begins where hiding
			// would leave it.
			displayer.questFlag.transform.localPosition = flag.endPositionHide;
			Add<ShowQuestDescriptionScript>(displayer.questFlag);
			displayer.questIconPosition = Obj("IconPosition", displayer.questFlag);
			displayer.progressBar = Obj("ProgressBar", displayer.questFlag, 0, -1.5f, 0);
			Add<ProgressBarFiller>(displayer.progressBar);

			displayer.completeGroup = Obj("CompleteGroup", go, -11, 11, 0);
			TransitionScript complete = Add<TransitionScript>(displayer.completeGroup);
			complete.showAtStart = false;
			Slide(complete, new Vector3(-11, 11, 0), new Vector3(-11, 4, 0));
			complete.timeShow = complete.timeHide = 0.5f;
			displayer.completeButton = Button("CompleteButton", displayer.completeGroup, null, null).gameObject;
			Add<ObjectClickedScript>(displayer.completeButton);
			Localized("Label", displayer.completeButton, "questComplete");
			displayer.completeParticles = Obj("CompleteParticles", displayer.completeGroup);
			Add<ParticleEmitter>(displayer.completeParticles);

			displayer.descriptionPrefab = Prefab("QuestDescription");
			Text("Text", displayer.descriptionPrefab);
			displayer.descriptionOffset = new Vector3(-6, 6, -4);
		}
	}
}
