// The host's builder of the scene: what loading the Unity scene does (objects, components, inspector fields, prefabs).
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class MainMenuScene
	{
		/// <summary>
		/// BuildAudio sets these, and Control and the Button overloads read them, so BuildAudio
		/// must run before any button or control is built or their sounds stay null.
		/// </summary>
		static AudioSource click, hover;

		public static void Build()
		{
			// The MainCamera tag is what lets Camera.main find this camera.
			Add<Camera>(Obj("Main Camera")).gameObject.tag = "MainCamera";
			Add<SaveGameMaster>(Obj("SaveGameMaster"));
			// Each profile data object gets a GameDataSaver that stores its component for the
			// profile.
			ProfileData<SaveDataContainer>("GameData");
			ProfileData<AchievementManager>("Achievements");
			GameObject graphics = Obj("Graphics");
			Add<GraphicsSettingsNew>(graphics);
			Add<GraphicsSettingsInitializer>(graphics);
			BuildAudio();

			GameObject menu = Obj("MainMenu");
			PlayerChooserManager players = Add<PlayerChooserManager>(menu);

			// The welcome panel sits 4 units up, and its board starts inactive.
			GameObject welcome = Obj("Welcome", menu, 0, 4);
			Add<UIPanelManager>(welcome);
			Add<PanelScript>(welcome);
			GameObject board = Obj("Board", welcome);
			Add<UIPanelBase>(board);
			Localized("Text", board, "welcome");
			board.active = false;

			GameObject logo = Obj("Logo", menu, 0, 10);
			TransitionScript transition = Add<TransitionScript>(logo);
			// The logo starts at its hidden place, 10 units up, and slides down to 3 when shown.
			Slide(transition, new Vector3(0, 10, 0), new Vector3(0, 3, 0));
			Localized("Title", logo, "gameTitle");
			players.nameLabel = Text("PlayerName", menu);

			// Each of these three buttons carries its own script, which receives OnClick.
			Button<StartButton>("Start", menu, "start");
			Button<PlayButton>("Play", menu, "play");
			Button<LoadButton>("Load", menu, "load");
			Button("Players", menu, players, "ShowPlayerChooser", "players");
			Button("NewPlayer", menu, players, "ShowNameSetter", "newPlayer");
			BuildOptions(menu);
			// The Credits script receives ShowCredits, and its View child holds the text and a
			// Back button that calls BackButtonClicked.
			Credits credits = Button<Credits>("Credits", menu, "credits", "ShowCredits");
			credits.view = Obj("View", credits.gameObject);
			Localized("Text", credits.view, "creditsText");
			Button("Back", credits.view, credits, "BackButtonClicked", "back");
			Button<ExitApplicationButtonScript>("Exit", menu, "exit");
			BuildAchievements(menu);

			players.nameSetter = Obj("NameBoard", menu);
			Localized("Title", players.nameSetter, "enterName");
			players.nameTextField = Add<UITextField>(Obj("TextField", players.nameSetter));
			Add<BoxCollider>(players.nameTextField.gameObject);
			// The Commit button gets the same text field that PlayerChooserManager holds.
			Button<CommitNameButton>("Commit", players.nameSetter, "ok").nameTextField = players.nameTextField;

			players.playerChooser = Obj("PlayerChooser", menu);
			Localized("Title", players.playerChooser, "choosePlayer");
			players.playerList = Add<UIScrollList>(Obj("List", players.playerChooser));
			// The profile item is an inactive template for list items, with a label, a collider
			// and the click sound.
			players.profileItemPrefab = Prefab("ProfileItem");
			Text("Label", players.profileItemPrefab);
			Add<BoxCollider>(players.profileItemPrefab);
			Add<UIListItem>(players.profileItemPrefab).soundOnClick = click;
			Button("Choose", players.playerChooser, players, "PlayerChosenClicked", "choose");
			Button("Delete", players.playerChooser, players, "DeletePlayerClicked", "delete");
			Button("Back", players.playerChooser, players, "HidePlayerChooser", "back");

			players.deleteDialog = Obj("DeleteDialog", menu);
			players.deleteDialogText = Text("Text", players.deleteDialog);
			Button("Yes", players.deleteDialog, players, "DeletePlayerConfirmed", "yes");
			Button("No", players.deleteDialog, players, "HideDeleteDialog", "no");
		}

		// the achievements board: each achievement's ManualTrigger gets on when it is earned, which puts an "Earned" mark on it
		static void BuildAchievements(GameObject menu)
		{
			// The achievements board is placed 8 units to the right of the menu.
			GameObject board = Obj("AchievementsBoard", menu, 8, 0);
			Localized("Title", board, "achievements");
			GameObject earned = Prefab("Earned");
			Localized("Text", earned, "earned");
			Achievements achievements = Add<Achievements>(board);
			string[] names = { "GemsCollected", "JewelsForged", "MoneyEarned", "Debris", "GameCompleted", "GemsInNight",
				"HeroesChained", "MoneyInNight", "NoDragonDeath", "Population", "TrollKills", "Worm" };
			ManualTrigger[] triggers = new ManualTrigger[names.Length];
			for (int i = 0; i < names.Length; i++) {
				// Items stack one unit apart going down from y 5: the first is at 5 and the
				// twelfth at -6.
				GameObject item = Obj(names[i], board, 0, 5 - i);
				Localized("Label", item, "achievement" + names[i]);
				triggers[i] = Add<ManualTrigger>(item);
				SpawnObjectAction mark = Add<SpawnObjectAction>(item);
				mark.prefab = earned;
				mark.objectName = "Earned";
				// When its trigger fires, an item gets an "Earned" mark 4 units to its right.
				mark.offset = new Vector3(4, 0, 0);
			}
			// The fields are filled by index, so their order must follow the names array.
			achievements.achievementAllGems = triggers[0];
			achievements.achievementAllJewels = triggers[1];
			achievements.achievementAllMoney = triggers[2];
			achievements.achievementDebris = triggers[3];
			achievements.achievementGameCompleted = triggers[4];
			achievements.achievementGemsInNight = triggers[5];
			achievements.achievementHeroesChained = triggers[6];
			achievements.achievementMoneyInNight = triggers[7];
			achievements.achievementNoDragonDeath = triggers[8];
			achievements.achievementPopulation = triggers[9];
			achievements.achievementTrollKills = triggers[10];
			achievements.achievementWorm = triggers[11];
		}

		static void BuildAudio()
		{
			GameObject audio = Obj("Audio");
			AudioMMManager manager = Add<AudioMMManager>(audio);
			// The chained assignment keeps the same click and hover sources in the class fields
			// for the buttons and controls.
			click = manager.click = Sound("Click", audio, 0.2f);
			hover = manager.hover = Sound("Hover", audio, 0.2f);
			manager.deny = Sound("Deny", audio, 0.3f);
			manager.showBoard = Sound("ShowBoard", audio, 0.5f);
			manager.fire = Sound("Fire", audio, 5f);
			manager.wind = Sound("Wind", audio, 5f);
			manager.dragonSmoke = Sound("DragonSmoke", audio, 2f);
			// The Music source's own clip is a zero-length placeholder, and the two menu themes
			// are held in musics.
			manager.Music = Sound("Music", audio, 0f);
			manager.musics = new AudioClip[] { Clip("MenuTheme1", 120f), Clip("MenuTheme2", 90f) };
			// Music gets the music volume, and the other seven sources get the sound volume.
			OptionVolumes(audio, manager.Music);
		}

		// sliders are one unit wide from x = 0: `point 0.3 0 0` then a click sets 0.3
		static void BuildOptions(GameObject menu)
		{
			// Controls are stacked from y 3 down to -1: master volume, music, sounds, fullscreen,
			// game cursor.
			Options options = Button<Options>("Options", menu, "options", "ShowOptions");
			options.view = Obj("View", options.gameObject);
			Localized("Title", options.view, "options");
			options.masterVolumeSlider = Control<UISlider>("MasterVolume", options.view, "masterVolume", 3);
			options.musicSlider = Control<UISlider>("Music", options.view, "music", 2);
			options.soundSlider = Control<UISlider>("Sounds", options.view, "sounds", 1);
			options.fullscreenToggle = Control<UIStateToggleBtn>("Fullscreen", options.view, "fullscreen", 0);
			options.gameCursorToggle = Control<UIStateToggleBtn>("GameCursor", options.view, "gameCursor", -1);
			// Clicking the cursor toggle also calls CursorToggle on Options.
			options.gameCursorToggle.scriptWithMethodToInvoke = options;
			options.gameCursorToggle.methodToInvoke = "CursorToggle";
			Button("Apply", options.view, options, "ApplyButtonClicked", "apply");
			Button("Back", options.view, options, "BackButtonClicked", "back");
		}

		static T Control<T>(string name, GameObject parent, string key, float y) where T : AutoSpriteControlBase
		{
			GameObject go = Obj(name, parent, 0, y);
			Add<BoxCollider>(go);
			Localized("Label", go, key);
			T control = Add<T>(go);
			// Every control gets the click sound, which requires BuildAudio to have run first.
			control.soundOnClick = click;
			return control;
		}

		// a button whose own script T gets the click (OnClick, or method)
		static T Button<T>(string name, GameObject parent, string key, string method = "OnClick") where T : MonoBehaviour
		{
			// The script is passed as null because T does not exist yet, and it is set as the
			// receiver once added.
			UIButton button = Button(name, parent, null, method, key);
			T script = Add<T>(button.gameObject);
			button.scriptWithMethodToInvoke = script;
			return script;
		}

		/// <summary>
		/// This overload hides Host.Build.Button inside this class, so the shared helper is called
		/// by its full name. It is passed no label, and a localized one plus the menu sounds are
		/// added here.
		/// </summary>
		static UIButton Button(string name, GameObject parent, MonoBehaviour script, string method, string key)
		{
			UIButton button = Host.Build.Button(name, parent, script, method);
			Localized("Label", button.gameObject, key);
			button.soundOnClick = click;
			button.soundOnOver = hover;
			return button;
		}
	}
}
