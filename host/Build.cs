// Helpers for the host's scene builders: what placing objects in a Unity scene and setting their
// inspector fields does. Art and sound are blank placeholders.
using UnityEngine;

namespace Host
{
	public static class Build
	{
		// a scene object (or a child of a prefab, when its parent is one)
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		// an inactive template that the scripts Instantiate
		public static GameObject Prefab(string name)
		{
			return Engine.MakePrefab(new GameObject(name));
		}

		public static T Add<T>(GameObject go) where T : Component
		{
			return (T)go.AddComponent(typeof(T));
		}

		// a component of the profile's data (SaveDataContainer, AchievementManager) with the GameDataSaver that keeps it
		public static T ProfileData<T>(string name) where T : Component
		{
			GameObject go = Obj(name);
			T data = Add<T>(go);
			Add<GameDataSaver>(go);
			return data;
		}

		// a TransitionScript sliding its object between where it is hidden and where it is shown
		public static void Slide(TransitionScript slide, Vector3 hidden, Vector3 shown)
		{
			slide.startPositionShow = slide.endPositionHide = hidden;
			slide.endPositionShow = slide.startPositionHide = shown;
		}

		// an EZ GUI button that calls method on script when clicked
		public static UIButton Button(string name, GameObject parent, MonoBehaviour script, string method, string label = null)
		{
			GameObject go = Obj(name, parent);
			Add<BoxCollider>(go);
			UIButton button = Add<UIButton>(go);
			button.scriptWithMethodToInvoke = script;
			button.methodToInvoke = method;
			if (label != null)
				Text("Label", go, label);
			return button;
		}

		public static SpriteText Text(string name, GameObject parent, string text = "")
		{
			SpriteText sprite = Add<SpriteText>(Obj(name, parent));
			sprite.Text = text;
			return sprite;
		}

		// a text that LocalizedString fills from Languages.xml
		public static SpriteText Localized(string name, GameObject parent, string key)
		{
			SpriteText text = Text(name, parent);
			Add<LocalizedString>(text.gameObject).key = key;
			return text;
		}

		// the sounds on go and its children at the options' volumes, music at the music's
		public static void OptionVolumes(GameObject go, AudioSource music)
		{
			foreach (AudioSource source in go.GetComponentsInChildren<AudioSource>())
				Add<GloballyAdjustableVolume>(source.gameObject).music = source == music;
		}

		public static AudioSource Sound(string name, GameObject parent, float length = 1f)
		{
			AudioSource source = Add<AudioSource>(Obj(name, parent));
			source.clip = Clip(name, length);
			return source;
		}

		public static AudioClip Clip(string name, float length = 1f)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = length;
			return clip;
		}
	}
}
