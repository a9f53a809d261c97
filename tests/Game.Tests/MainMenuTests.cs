/*
 * Plays the main menu: making, choosing and deleting profiles, the Start and Exit buttons, options
 * and credits, and localized texts. Most tests restart the menu on the folder Play.Start returned
 * to check what was stored. The last test restarts the engine by hand so the log keeps collecting.
 */
using Game.Tests;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void ProfilesAreMadeChosenAndDeletedAfterTheDialog()
	{
		string saves = Play.Start("MainMenu");
		// A fresh folder has no profile, so the menu opens with an empty name field.
		Assert.Contains("TextField  []", Play.Show("NameBoard"));
		Play.Do("type Ann", "key Return");
		Play.Start("MainMenu", saves);
		// Ann was made first, and she is the one the delete dialog asks about.
		Play.Do("click MainMenu/NewPlayer", "type Bob", "key Return", "click MainMenu/Players", "click PlayerChooser/Delete", "wait 0.1");
		Assert.Contains("\"Do you really want to delete player Ann?\"", Play.Show("DeleteDialog"));
		Play.Do("click DeleteDialog/Yes", "click PlayerChooser/List/Bob", "click PlayerChooser/Choose");
		Assert.Equal(new[] { "Bob" }, SaveGameMaster.GetProfiles());
		// The label shows the chosen player's cave on two lines.
		Assert.Equal("Bob's \nCave", Play.Find<SpriteText>("MainMenu/PlayerName").Text);
		Assert.Equal("Bob", SaveDataContainer.Instance.GetComponent<GameDataSaver>().LoadedProfile);
		Assert.Null(GameObject.Find("PlayerChooser"));
	}

	[Fact]
	public void EmptySymbolHoldingAndDuplicateNamesAreRefused()
	{
		string saves = Play.Start("MainMenu");
		// An empty name and a name holding # are both refused.
		Play.Do("click NameBoard/Commit", "type Ann#", "key Return");
		Assert.Empty(SaveGameMaster.GetProfiles());
		Play.Start("MainMenu", saves);
		// A second Return on the new-player board makes no second Ann, and the board stays open.
		Play.Do("type Ann", "key Return", "click MainMenu/NewPlayer", "key Return");
		Assert.Equal(new[] { "Ann" }, SaveGameMaster.GetProfiles());
		Assert.NotNull(GameObject.Find("NameBoard"));
	}

	[Fact]
	public void StartOpensTheIntroOrTheMapOnceChapterOneIsBegunAndExitQuits()
	{
		string saves = Play.Start("MainMenu");
		// Start with a new profile goes to the intro.
		Play.Do("type Ann", "key Return", "click MainMenu/Start");
		Assert.Equal("Cinematics_Intro", Engine.LoadedLevel);
		Play.Start("MainMenu", saves);
		// Once chapter 1 is marked begun and saved, Start goes to the map instead.
		SaveDataContainer.Instance.InCave1 = true;
		SaveDataContainer.Instance.GetComponent<GameDataSaver>().Save("Ann", 0, string.Empty);
		Play.Start("MainMenu", saves);
		Play.Do("click MainMenu/Start");
		Assert.Equal("Map", Engine.LoadedLevel);
		Play.Start("MainMenu", saves);
		Play.Do("click MainMenu/Exit");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void OptionsAreAppliedAndKeptAcrossStartsAndCreditsOpenAndClose()
	{
		string saves = Play.Start("MainMenu");
		Play.Do("wait 0.2");
		Assert.True(Screen.fullScreen);
		// Pointing at 0.3 and then clicking the music slider sets it to 0.3, the fullscreen toggle
		// goes off, and Apply then Back closes the view.
		Play.Do("click MainMenu/Options", "point 0.3 0 0", "click Options/View/Music", "click Options/View/Fullscreen", "click Options/View/Apply", "click Options/View/Back");
		Assert.Equal(0.3f, Play.Find<AudioSource>("Audio/Music").volume, 3);
		Assert.False(Screen.fullScreen);
		Assert.Null(GameObject.Find("Options/View"));
		Play.Start("MainMenu", saves);
		Play.Do("click MainMenu/Options");
		// After a restart the saved options come back: the slider at 0.3 and the toggle at state
		// 0.
		Assert.Equal(0.3f, Play.Find<UISlider>("Options/View/Music").Value, 3);
		Assert.Equal(0, Play.Find<UIStateToggleBtn>("Options/View/Fullscreen").StateNum);
		Play.Start("Map", saves);
		// The map's music reads the same stored volume.
		Assert.Equal(0.3f, Play.Find<AudioSource>("AudioMapManager/Music").volume, 3);
		Play.Start("MainMenu", saves);
		Play.Do("click MainMenu/Credits");
		Assert.NotNull(GameObject.Find("Credits/View"));
		Play.Do("click Credits/View/Back");
		Assert.Null(GameObject.Find("Credits/View"));
	}

	[Fact]
	public void TextsComeFromTheLanguageFileAndAnUnknownKeyIsAnError()
	{
		Play.Start("MainMenu");
		Play.Do("wait 0.2");
		Assert.Contains("Text  \"Welcome to Dragon Story!\"", Play.Show("MainMenu/Welcome"));
		Assert.Equal("OK", Play.Find<SpriteText>("NameBoard/Commit/Label").Text);
		Assert.DoesNotContain("[error]", Play.Log);
		GameObject label = new GameObject("Label");
		label.AddComponent<SpriteText>();
		// A label made at runtime with an unknown key logs an error once a frame has run.
		label.AddComponent<LocalizedString>().key = "noSuchKey";
		Play.Do("wait 0.1");
		Assert.Contains("[error] Can't find localized string with Key: noSuchKey", Play.Log);

		// without the language file the game's own texts are shown, and every other key is an error
		string saves = Play.Start("MainMenu");
		// After Play.Start sets up the folder and the log, the engine is reset and pointed at that
		// folder as its data path. Starting the game directly skips Setup, so the log keeps
		// collecting from that Play.Start.
		Engine.Reset();
		Engine.DataPath = saves;
		Host.Game.Start("MainMenu");
		Play.Do("wait 0.2", "click MainMenu/Options");
		// The options label falls back to the game's own text, while the title key is logged as
		// missing, and no exception is logged.
		Assert.Equal("Sounds", Play.Find<SpriteText>("Options/View/Sounds/Label").Text);
		Assert.Contains("[error] Can't find localized string with Key: gameTitle", Play.Log);
		Assert.DoesNotContain("Exception", Play.Log);
	}
}
