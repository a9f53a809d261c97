/*
 * Drives the Cave scene through Play's scripted steps (wait, click, key, type) and checks the
 * escape menu, the pause it causes, edit mode's handling of Escape and the cheat keys. Every test
 * begins with StartCave, which clears the opening boards and ends on the night buy panel's first
 * tab, where Dragon3Button looks for its button. The tests read their results from Time.timeScale,
 * the menu's TransitionScript and the player's money, gems and essences.
 */
using Game.Tests;
using UnityEngine;
using Xunit;

public class EscapeCheatTests
{
	static bool MenuShown()
	{
		// The menu counts as shown by its TransitionScript's IsShown flag, so the tests read the
		// transition's state rather than whether the object exists.
		return Play.Find<TransitionScript>("EscapeMenu").IsShown;
	}

	static UIButton Dragon3Button()
	{
		// Whether this button's control is enabled is how the tests tell if the cheats unlocked
		// everything.
		return Play.Find<UIButton>("GUI/NightPanels/BuyPanel/Tab1/BuyDragon3");
	}

	static void StartCave()
	{
		Play.Start("Cave");
		// No day is started here, so a test that needs the day running clicks StartDay itself.
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "click GUI/NightPanels/BuyPanel/Tab1Button");
	}

	[Fact]
	public void EscapeOpensTheMenuAndStopsTheDayItsButtonsResumeOrFadeOutToTheMainMenu()
	{
		StartCave();
		AudioSource music = Managers.Audio.Music;
		Assert.Equal("CaveMusic1a", music.clip.name);
		Assert.True(music.isPlaying);
		// At the start the music and sound sources use the Settings volumes, and the master volume
		// is applied through AudioListener.
		Assert.Equal(Settings.Instance.MusicVolume, music.volume);
		Assert.Equal(Settings.Instance.SoundVolume, Managers.Audio.Cash.volume);
		Assert.Equal(Settings.Instance.MasterVolume, AudioListener.volume);

		// The menu opens right after the day starts; with timeScale at 0, 40 s of waiting leaves
		// the day's clock in place.
		Play.Do("click GUI/@StartDay", "key Escape", "wait 40");
		Assert.True(MenuShown());
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("GUI/Clock"));
		Play.Do("click EscapeMenu/Back");
		Assert.False(MenuShown());
		Assert.Equal(1f, Time.timeScale);
		// Once the menu is closed and time runs again, 30 s is enough for the clock to go, which
		// the 40 s paused wait was not.
		Play.Do("wait 30");
		Assert.Null(GameObject.Find("GUI/Clock"));

		Play.Do("key Escape", "click EscapeMenu/MainMenu", "wait 0.3");
		Assert.False(MenuShown());
		// 0.3 s into the fade the fader's alpha lies between 0.3 and 0.7; 0.5 s later the main
		// menu scene has loaded.
		Assert.InRange(Play.Find<MeshRenderer>("GUI/Fader").material.color.a, 0.3f, 0.7f);
		Play.Do("wait 0.5");
		Assert.Equal("MainMenu", Engine.LoadedLevel);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void TheKeyPhraseTurnsOnTheCheatsThatUnlockAllAndAddMoneyGemsAndEssences()
	{
		StartCave();
		// Money starts at 10, so 1010 means the cheats added 1000; the cave chest then holds 9
		// gems and the player has 10 essences.
		Play.Do("type dragonlord", "key F1", "key F2", "key F3", "key F4", "wait 1");
		Assert.True(Dragon3Button().controlIsEnabled);
		Assert.True(Managers.Player.ShopEnabled);
		Assert.Equal(1010, Managers.Player.Money);
		Assert.Equal(9, Managers.Objects.ChestManager.GetNotFullCaveChest().GetComponent<Chest>().GetNumberOfGemsInChest());
		Assert.Equal(10, Managers.Player.Essences);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void EscapeInEditModeOnlyLeavesItAndTheBackButtonLeavesItAndOpensTheMenu()
	{
		StartCave();
		EditManager edit = Managers.Objects.EditManager;
		edit.EnterEditMode();
		Play.Do("key Escape");
		Assert.False(edit.InEditMode);
		Assert.False(MenuShown());

		edit.EnterEditMode();
		Play.Do("click GUI/BackButton");
		Assert.False(edit.InEditMode);
		Assert.True(MenuShown());
	}

	// time runs for a second after the menu opens, then slows to a stop; closing the menu within that second keeps it running
	[Fact]
	public void ThePauseStopsTimeASecondAfterTheMenuOpensUnlessItClosesFirst()
	{
		StartCave();
		// The second Escape comes 0.5 s after the first, inside the one second before time slows,
		// so 2 s later time still runs at 1.
		Play.Do("key Escape", "wait 0.5", "key Escape", "wait 2");
		Assert.False(MenuShown());
		Assert.Equal(1f, Time.timeScale);

		// At 0.9 s the scale is still 1; 5 s later it is at most 0.01, and a further 10 s of
		// waiting moves Time.time by less than 0.1.
		Play.Do("key Escape", "wait 0.9");
		Assert.Equal(1f, Time.timeScale);
		Play.Do("wait 5");
		float pausedAt = Time.time;
		Assert.InRange(Time.timeScale, 0f, 0.01f);
		Play.Do("wait 10");
		Assert.InRange(Time.time - pausedAt, 0f, 0.1f);
		Play.Do("key Escape");
		Assert.Equal(1f, Time.timeScale);
	}

	// keys before the whole phrase, or a phrase broken by another key, turn nothing on
	[Fact]
	public void TheCheatKeysDoNothingBeforeTheWholePhraseIsTyped()
	{
		StartCave();
		// The F keys come first, then the phrase broken by F2 after "dragonlo"; typing "rd"
		// afterwards does not complete it, so the last F2 also does nothing and money stays at its
		// starting 10.
		Play.Do("key F1", "key F2", "key F3", "key F4", "type dragonlo", "key F2", "type rd", "key F2", "wait 1");
		Assert.False(Dragon3Button().controlIsEnabled);
		Assert.Equal(10, Managers.Player.Money);
		Assert.Equal(0, Managers.Objects.ChestManager.GetNotFullCaveChest().GetComponent<Chest>().GetNumberOfGemsInChest());
		Assert.Equal(0, Managers.Player.Essences);
	}
}
