// The host's builder of the cave's escape menu, pause, sound and cheats: what the Unity scene holds
// for them (objects, components, inspector fields).
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		// Escape or the GUI's back button slides the menu in and, a second later, stops time (the ManualTrigger's
		// signal to the ChangeTimeScaleAction); Back resumes, Main menu fades the screen out and leaves
		static partial void AddEscapeMenuParts()
		{
			TransitionScript slide = Add<TransitionScript>(escapeMenu);
			slide.showAtStart = false;
			Slide(slide, new Vector3(0, 12, -5), new Vector3(0, 0, -5));
			// Half a second to slide in and half a second to slide out.
			slide.timeShow = slide.timeHide = 0.5f;
			// Placed at the hidden end, so the menu is off screen before its first transition.
			escapeMenu.transform.localPosition = slide.endPositionHide;
			Add<ManualTrigger>(escapeMenu);
			Add<ChangeTimeScaleAction>(escapeMenu);
			Localized("Title", escapeMenu, "paused");
			MenuButton<backScript>("Back", escapeMenu, "back");
			UIButton mainMenu = MenuButton<mmScript>("MainMenu", escapeMenu, "mainMenu");

			GameObject fader = Obj("Fader", gui, 0, 0, -9);
			Add<MeshRenderer>(fader);
			FaderScript fade = Add<FaderScript>(fader);
			fade.maxAlpha = 1f;
			fade.duration = 0.6f;
			Add<OnClickTrigger>(mainMenu.gameObject);
			InvokeMethodAction fadeOut = Add<InvokeMethodAction>(mainMenu.gameObject);
			// A Main menu click starts the fader's fade-out.
			fadeOut.OnScript = fade;
			fadeOut.OnMethodName = "StartFade";

			GameObject back = MenuButton<backButton>("BackButton", gui, "menu").gameObject;
			Add<Animation>(back);

			// the sounds and the music at the options' volumes; the music plays its clips in order
			OptionVolumes(audio.gameObject, audio.music);
			// Clip names follow the chapter: chapter 2 plays "CaveMusic2a", then "CaveMusic2b".
			audio.musics = new AudioClip[] { Clip("CaveMusic" + chapter + "a", 120f), Clip("CaveMusic" + chapter + "b", 100f) };
		}

		// a button whose script (on the button itself) gets OnClick
		static UIButton MenuButton<T>(string name, GameObject parent, string labelKey) where T : MonoBehaviour
		{
			UIButton button = Button(name, parent, null, "OnClick");
			button.scriptWithMethodToInvoke = Add<T>(button.gameObject);
			Localized("Label", button.gameObject, labelKey);
			return button;
		}

		// typing the key phrase turns on the four cheats beside it: F1 unlocks all, F2 money, F3 gems, F4 essences
		static partial void AddCheatParts()
		{
			GameObject cheats = Obj("Cheats");
			Add<KeyPhraseTypedTrigger>(cheats).keyPhrase = "dragonlord";
			Add<EnableAllCheat>(cheats);
			Add<AddMoneyCheat>(cheats).moneyToAdd = 1000;
			Add<AddEssencesCheat>(cheats);
			AddGemsCheat gems = Add<AddGemsCheat>(cheats);
			// Only the flag of the current chapter is true.
			gems.chapter1 = chapter == 1;
			gems.chapter2 = chapter == 2;
			gems.chapter3 = chapter == 3;
			gems.chapter4 = chapter == 4;
			// the chapter's gems of the gems' part (CaveGems.cs), "Gem1A".. into the fields of the same names, gem1A..
			foreach (GameObject[] order in gemPrefabs)
				foreach (GameObject gem in order)
					typeof(AddGemsCheat).GetField("g" + gem.name.Substring(1)).SetValue(gems, gem);
		}
	}
}
