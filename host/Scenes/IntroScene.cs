// The host's builder of the scene: what loading the Unity scene does (objects, components, inspector fields, prefabs).
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class IntroScene
	{
		public static void Build()
		{
			// Builds the intro's audio manager with a single 30-second music clip, and its sounds
			// follow the options' volumes.
			MapScene.Sounds(Clip("IntroMusic", 30f));

			// Each diary page is an inactive template that a ChangeDiary event references through
			// diaryPrefab.
			GameObject page1 = Prefab("DiaryPage1");
			Add<MeshRenderer>(page1);
			GameObject page2 = Prefab("DiaryPage2");
			Add<MeshRenderer>(page2);

			// the engine starts itself one frame after the scene starts: OnStartTrigger -> InvokeMethodAction
			GameObject cinematics = Obj("Cinematics");
			CinematicsEngine engine = Add<CinematicsEngine>(cinematics);
			engine.diaryPosition = new Vector3(0, 1, 0);
			engine.subtitlesObject = Text("Subtitles", cinematics);
			// The trigger and the InvokeMethodAction both carry ID 1; an action ignores any other
			// ID, so both must match.
			Add<OnStartTrigger>(cinematics).triggerID = 1;
			InvokeMethodAction start = Add<InvokeMethodAction>(cinematics);
			start.triggerID = 1;
			start.OnScript = engine;
			start.OnMethodName = "StartCinematics";

			GameObject events = Obj("Events", cinematics);
			engine.events = new AbstractCinematicsEvent[] {
				Diary("Page1", events, page1, 1.5f),
				Subtitles("Subtitles1", events, "intro_subtitles_1"),
				Subtitles("Subtitles2", events, "intro_subtitles_2"),
				Diary("Page2", events, page2, 1.5f),
				Subtitles("Subtitles3", events, "intro_subtitles_3"),
				Event<FinishCinematics>("Finish", events, 1f),
			};

			// With no parent, the skip button sits at the scene's root and calls SkipCinematics on
			// the engine.
			UIButton skip = Button("SkipButton", null, engine, "SkipCinematics");
			Localized("Label", skip.gameObject, "intro_skip");
		}

		/// <summary>
		/// Makes an event on its own child object, with a ManualTrigger and its duration in
		/// seconds.
		/// </summary>
		static T Event<T>(string name, GameObject parent, float duration) where T : AbstractCinematicsEvent
		{
			GameObject go = Obj(name, parent);
			T e = Add<T>(go);
			// The check keeps the object from getting a second ManualTrigger if adding T already
			// put one there.
			if (go.GetComponent<ManualTrigger>() == null)
				Add<ManualTrigger>(go);
			e.duration = duration;
			return e;
		}

		static ChangeDiary Diary(string name, GameObject parent, GameObject page, float duration)
		{
			ChangeDiary diary = Event<ChangeDiary>(name, parent, duration);
			diary.diaryPrefab = page;
			diary.diaryVisualDelay = 0.5f;
			return diary;
		}

		static ChangeSubtitles Subtitles(string name, GameObject parent, string key)
		{
			// Every subtitle event lasts 3 seconds and shows the localized text of its key.
			ChangeSubtitles subtitles = Event<ChangeSubtitles>(name, parent, 3f);
			subtitles.subtitlesKey = key;
			return subtitles;
		}
	}
}
