// The host's builder of the scene: what loading the Unity scene does (objects, components, inspector fields, prefabs).
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class MapScene
	{
		public static void Build()
		{
			// the profile's data (loaded by the SaveGameManager at start) and the opening of saved games
			ProfileData<SaveDataContainer>("SaveData");
			// SaveGameManager and SaveGameMaster share one object.
			GameObject saves = Obj("SaveGameManager");
			Add<SaveGameManager>(saves);
			Add<SaveGameMaster>(saves);

			// The map's music manager gets two 60-second themes.
			AudioMapManager sounds = Sounds(Clip("MapMusic1", 60f), Clip("MapMusic2", 60f));

			// the "really replay?" board that MapManager instantiates
			GameObject reallyReplay = Prefab("ReallyReplay");
			// The board is a child of the ReplayBoard prefab, so every copy MapManager makes
			// carries its question and two buttons.
			GameObject board = Obj("ReplayBoard", reallyReplay);
			Localized("Question", board, "map_replay_question");
			// Board buttons get no script or method; their clicks are reported by
			// ObjectClickedScript instead.
			BoardButton("@OKButton", board, "map_ok");
			BoardButton("@CancelButton", board, "map_cancel");

			// There are two slot templates, one for a chapter with a saved game and one for a
			// chapter without; each SaveSlot holds both.
			GameObject slotOn = Prefab("SaveSlotOn");
			Add<BoxCollider>(slotOn);
			Add<UIButton>(slotOn);
			Add<ObjectClickedScript>(slotOn);
			Localized("Label", slotOn, "map_saved_game");
			GameObject slotOff = Prefab("SaveSlotOff");
			Add<BoxCollider>(slotOff);
			Add<UIButton>(slotOff);
			Add<ObjectClickedScript>(slotOff);
			Localized("Label", slotOff, "map_no_saved_game");

			MapManager mapManager = Add<MapManager>(Obj("MapManager"));
			mapManager.reallyReplayPrefab = reallyReplay;

			GameObject map = Obj("Map");
			CaveButtons caveButtons = Add<CaveButtons>(map);
			GameObject[] caves = new GameObject[4];
			ReplayChapterButton[] replays = new ReplayChapterButton[4];
			// Chapters are numbered from 1: with i = 2, chapter 3 gets CaveButton3, GoToCave3,
			// ReplayChapter3 and map_chapter3.
			for (int i = 0; i < 4; i++) {
				int chapter = i + 1;
				caves[i] = CaveButton("CaveButton" + chapter, map, mapManager, "GoToCave" + chapter, sounds);
				Localized("Label", caves[i], "map_chapter" + chapter);
				Progress("Chapter" + chapter, map, chapter);

				UIButton replay = Button("ReplayButton" + chapter, map, mapManager, "ReplayChapter" + chapter);
				Localized("Label", replay.gameObject, "map_replay");
				replays[i] = Add<ReplayChapterButton>(replay.gameObject);
				replays[i].chapterIndex = chapter;

				SaveSlot slot = Add<SaveSlot>(Obj("SaveSlot" + chapter, map));
				slot.chapter = chapter;
				// Every chapter uses save slot 0.
				slot.saveSlotNumber = 0;
				slot.SaveSlotOnPrefab = slotOn;
				slot.SaveSlotOffPrefab = slotOff;
			}
			// The same four cave objects are handed to both CaveButtons and GUIMapManager.
			caveButtons.caveButton1 = caves[0];
			caveButtons.caveButton2 = caves[1];
			caveButtons.caveButton3 = caves[2];
			caveButtons.caveButton4 = caves[3];

			UIButton play = Button("PlayButton", null, mapManager, "GoToLastCave");
			Localized("Label", play.gameObject, "map_play");
			GameObject back = Obj("BackButton");
			Add<BoxCollider>(back);
			// The Back button calls TriggerOnManually on a LoadSceneAction, which skips the
			// trigger-ID check and runs the action with its sceneName, MainMenu.
			LoadSceneAction toMenu = Add<LoadSceneAction>(back);
			toMenu.sceneName = "MainMenu";
			UIButton backButton = Add<UIButton>(back);
			backButton.scriptWithMethodToInvoke = toMenu;
			backButton.methodToInvoke = "TriggerOnManually";
			Localized("Label", back, "map_back");

			GUIMapManager gui = Add<GUIMapManager>(Obj("GUIMapManager"));
			gui.playButton = play;
			gui.backButton = backButton;
			gui.replayChapter1 = replays[0];
			gui.replayChapter2 = replays[1];
			gui.replayChapter3 = replays[2];
			gui.replayChapter4 = replays[3];
			gui.caveButton1 = caves[0];
			gui.caveButton2 = caves[1];
			gui.caveButton3 = caves[2];
			gui.caveButton4 = caves[3];
			gui.caveButtons = caveButtons;

			// the splashes of data/splash, one after another; the plane goes when all are shown
			GameObject splash = Obj("Splash");
			SplashDisplayer displayer = Add<SplashDisplayer>(splash);
			displayer.meshRenderer = Add<MeshRenderer>(splash);
			displayer.timeForEachSplash = 2f;
			Add<SplashLoader>(splash);
			// The trigger and the DestroyObjectAction share ID 1 on the same object, so the
			// trigger's TriggerOn(1) destroys the splash.
			displayer.allDisplayedTrigger = Add<ManualTrigger>(splash);
			displayer.allDisplayedTrigger.triggerID = 1;
			Add<DestroyObjectAction>(splash).triggerID = 1;
		}

		// the map's and the intro's sounds and music, at the options' volumes
		public static AudioMapManager Sounds(params AudioClip[] musics)
		{
			// This method is public because IntroScene uses it too; each sound gets a default
			// 1-second clip.
			GameObject audio = Obj("AudioMapManager");
			AudioMapManager sounds = Add<AudioMapManager>(audio);
			sounds.click = Sound("Click", audio);
			sounds.hover = Sound("Hover", audio);
			sounds.deny = Sound("Deny", audio);
			// The field is spelled dairyChange, while its object is named DiaryChange.
			sounds.dairyChange = Sound("DiaryChange", audio);
			sounds.Music = Sound("Music", audio);
			sounds.musics = musics;
			OptionVolumes(audio, sounds.Music);
			return sounds;
		}

		// a chapter's place on the map: a click (trigger 1) goes to its cave, hovering (trigger 2) sounds and grows it
		static GameObject CaveButton(string name, GameObject parent, MapManager mapManager, string method, AudioMapManager sounds)
		{
			GameObject go = Obj(name, parent);
			Add<BoxCollider>(go);
			// Trigger 1, a click, runs both the cave method and the click sound; trigger 2,
			// hovering, runs the hover sound and the scaling. Each action reacts only to its own
			// ID.
			Add<OnClickTrigger>(go).triggerID = 1;
			InvokeMethodAction goToCave = Add<InvokeMethodAction>(go);
			goToCave.triggerID = 1;
			goToCave.OnScript = mapManager;
			goToCave.OnMethodName = method;
			PlaySoundAction click = Add<PlaySoundAction>(go);
			click.triggerID = 1;
			click.sourceToPlay = sounds.click;
			Add<OnHoverTrigger>(go).triggerID = 2;
			PlaySoundAction hover = Add<PlaySoundAction>(go);
			hover.triggerID = 2;
			hover.sourceToPlay = sounds.hover;
			ScaleUpDownAction grow = Add<ScaleUpDownAction>(go);
			grow.triggerID = 2;
			// On hover the button scales up to 1.2 and back down to 1 at speed 4.
			grow.scaleUp = 1.2f;
			grow.scaleDown = 1f;
			grow.speed = 4f;
			return go;
		}

		// the chapter's progress (CaveProgress) and its expert run: days left, bar and medal (CaveProgressNew)
		static void Progress(string name, GameObject parent, int chapter)
		{
			GameObject go = Obj(name, parent);
			CaveProgress progress = Add<CaveProgress>(go);
			progress.chapterIndex = chapter;
			// CaveProgress gets two bars, chapter progress and days, and CaveProgressNew gets the
			// medal, title, days-left text and its own bar.
			progress.caveProgress = Bar("Progress", go);
			progress.expertProgress = Bar("DaysBar", go);
			CaveProgressNew expert = Add<CaveProgressNew>(go);
			expert.chapterIndex = chapter;
			expert.medail = Obj("Medal", go);
			Add<MeshRenderer>(expert.medail);
			expert.title = Localized("ExpertRun", go, "map_expert_run").gameObject;
			expert.numericProgress = Text("DaysLeft", go);
			expert.progressBar = Bar("ExpertBar", go);
		}

		static ProgressBarFiller Bar(string name, GameObject parent)
		{
			return Add<ProgressBarFiller>(Obj(name, parent));
		}

		static void BoardButton(string name, GameObject board, string key)
		{
			// The button is made with no script and no method to invoke.
			UIButton button = Button(name, board, null, null);
			Add<ObjectClickedScript>(button.gameObject);
			Localized("Label", button.gameObject, key);
		}
	}
}
