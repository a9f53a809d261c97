/*
 * Start loads profile data into each GameDataSaver whose loaded profile differs, restores the
 * pending game if it was saved in this scene, and then runs the queued loading callbacks. Save and
 * Restore both depend on Walk naming every object the same way each time: Save writes "clone"
 * elements for copies of savedPrefabs and "object" elements for public component fields, keyed by
 * path. Restore recreates the copies first and then writes the field values back by those paths.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

// Saves the scene's game (the public fields of the game's components on every object, and the objects made
// from prefabs during play) to "<profile>/game<slot>.xml", and restores it when SaveGameMaster.Load opened the scene.
public class SaveGameManager : MonoBehaviour
{
	public delegate void FinishedLoadingDelegate();
	public delegate void BeforeSaveDelegate();
	
	public static SaveGameManager instance;
	
	// the prefabs whose copies made during play belong to the saved game (nests, dragons, racks, chests, ...);
	// copies of other prefabs (buttons, particles, icons) are left out with their children
	public GameObject[] savedPrefabs = new GameObject[0];
	
	// the saved game that the next scene restores, set by SaveGameMaster.Load
	public static XmlDocument pendingRestore;
	
	private const string CLONE = "(Clone)";
	
	private List<FinishedLoadingDelegate> loadingCallbacks = new List<FinishedLoadingDelegate>();
	private List<BeforeSaveDelegate> saveCallbacks = new List<BeforeSaveDelegate>();
	private bool doneLoading;
	private bool restoredGame;
	
	public bool RestoredGame {
		get { return restoredGame; }
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		string profile = SaveGameMaster.GetActiveProfile();
		if (profile != null) {
			foreach (GameDataSaver saver in FindObjectsOfType(typeof(GameDataSaver))) {
				if (saver.LoadedProfile != profile)
					saver.Load(profile, 0, string.Empty);
			}
		}
		XmlDocument game = pendingRestore;
		// Cleared before use, so a saved game is restored only by the first scene to start after
		// the load.
		pendingRestore = null;
		// A game saved in another scene is dropped without being restored.
		if (game != null && game.DocumentElement.GetAttribute("scene") == Application.loadedLevelName) {
			Restore(game.DocumentElement);
			restoredGame = true;
		}
		doneLoading = true;
		// Callbacks run in the order they were queued; the list is then emptied.
		foreach (FinishedLoadingDelegate callback in loadingCallbacks) {
			callback();
		}
		loadingCallbacks.Clear();
	}
	
	public void CallWhenDoneLoading(FinishedLoadingDelegate callback)
	{
		// After Start has finished, a callback runs at once instead of waiting.
		if (doneLoading) {
			callback();
		} else {
			loadingCallbacks.Add(callback);
		}
	}
	
	public void CallBeforeSave(BeforeSaveDelegate callback)
	{
		saveCallbacks.Add(callback);
	}
	
	public static bool SaveGameExists(string profile, int slot)
	{
		// A null profile gives false without touching the file system.
		return profile != null && File.Exists(GetPath(profile, slot));
	}
	
	public static string GetPath(string profile, int slot)
	{
		return Path.Combine(SaveGameMaster.GetProfileFolder(profile), "game" + slot + ".xml");
	}
	
	public void Save(string profile, int slot)
	{
		foreach (BeforeSaveDelegate callback in saveCallbacks) {
			// A callback whose Unity object target was destroyed compares equal to null and is
			// skipped; callbacks with no Unity object target always run.
			Object target = callback.Target as Object;
			if (target != null || !(callback.Target is Object))
				callback();
		}
		XmlDocument doc = new XmlDocument();
		XmlElement game = doc.CreateElement("game");
		game.SetAttribute("scene", Application.loadedLevelName);
		doc.AppendChild(game);
		List<GameObject> objects = new List<GameObject>();
		List<string> paths = new List<string>();
		Walk(objects, paths);
		Dictionary<string, GameObject> prefabs = GetSavedPrefabs();
		HashSet<GameObject> skipped = new HashSet<GameObject>();
		for (int i = 0; i < objects.Count; i++) {
			GameObject go = objects[i];
			Transform parent = go.transform.parent;
			// Walk lists parents before children, so a skipped parent is known before its
			// children, and whole subtrees drop out.
			if (parent != null && skipped.Contains(parent.gameObject)) {
				skipped.Add(go);
				continue;
			}
			// Copies of unlisted prefabs are skipped along with their children. Listed copies have
			// their clone element written before their object element, so on restore the copy
			// exists before its data is applied.
			if (go.name.EndsWith(CLONE)) {
				if (!prefabs.ContainsKey(PrefabName(go.name))) {
					skipped.Add(go);
					continue;
				}
				XmlElement clone = doc.CreateElement("clone");
				clone.SetAttribute("prefab", PrefabName(go.name));
				if (parent != null)
					clone.SetAttribute("parent", paths[objects.IndexOf(parent.gameObject)]);
				Vector3 position = go.transform.localPosition;
				clone.SetAttribute("x", position.x.ToString(CultureInfo.InvariantCulture));
				clone.SetAttribute("y", position.y.ToString(CultureInfo.InvariantCulture));
				clone.SetAttribute("z", position.z.ToString(CultureInfo.InvariantCulture));
				game.AppendChild(clone);
			}
			// the data of objects with a GameDataSaver belongs to the profile, not to the game
			if (go.GetComponent<GameDataSaver>() != null)
				continue;
			XmlElement element = doc.CreateElement("object");
			element.SetAttribute("path", paths[i]);
			foreach (MonoBehaviour component in go.GetComponents<MonoBehaviour>()) {
				XmlElement data = GameDataSaver.WriteComponent(doc, component, GameDataSaver.PUBLIC_FIELDS);
				// Components with no written fields add nothing, and objects with no data get no
				// element.
				if (data.HasChildNodes)
					element.AppendChild(data);
			}
			if (element.HasChildNodes)
				game.AppendChild(element);
		}
		// Creates the profile folder if it does not exist yet, so the save can be written.
		Directory.CreateDirectory(SaveGameMaster.GetProfileFolder(profile));
		doc.Save(GetPath(profile, slot));
	}
	
	private void Restore(XmlElement game)
	{
		List<GameObject> objects = new List<GameObject>();
		List<string> paths = new List<string>();
		Walk(objects, paths);
		Dictionary<string, GameObject> prefabs = GetSavedPrefabs();
		foreach (XmlElement clone in game.SelectNodes("clone")) {
			GameObject prefab;
			if (!prefabs.TryGetValue(clone.GetAttribute("prefab"), out prefab)) {
				Debug.LogWarning("Can't restore " + clone.GetAttribute("prefab") + ": not among the saved prefabs");
				continue;
			}
			GameObject go = (GameObject) Instantiate(prefab);
			// If no walked path matches the parent attribute, the copy stays at the scene root.
			int parent = paths.IndexOf(clone.GetAttribute("parent"));
			if (parent >= 0)
				go.transform.parent = objects[parent].transform;
			go.transform.localPosition = new Vector3(ReadFloat(clone, "x"), ReadFloat(clone, "y"), ReadFloat(clone, "z"));
			// Walking again after each copy lets later copies be parented under earlier ones, and
			// lets object elements find the copies by path.
			objects.Clear();
			paths.Clear();
			Walk(objects, paths);
		}
		foreach (XmlElement element in game.SelectNodes("object")) {
			int index = paths.IndexOf(element.GetAttribute("path"));
			if (index < 0)
				continue;
			Dictionary<string, int> seen = new Dictionary<string, int>();
			foreach (MonoBehaviour component in objects[index].GetComponents<MonoBehaviour>()) {
				string type = component.GetType().Name;
				// Counts repeated scripts of one type. With two components of the same type, the
				// first reads the first matching component element (index 0) and the second reads
				// the next one (index 1).
				seen[type] = seen.ContainsKey(type) ? seen[type] + 1 : 0;
				XmlNodeList data = element.SelectNodes("component[@type='" + type + "']");
				if (seen[type] < data.Count)
					GameDataSaver.ReadComponent((XmlElement) data[seen[type]], component, GameDataSaver.PUBLIC_FIELDS);
			}
		}
	}
	
	private static float ReadFloat(XmlElement element, string name)
	{
		// Parsed with the invariant culture, matching how the coordinates were written.
		return float.Parse(element.GetAttribute(name), CultureInfo.InvariantCulture);
	}
	
	private static string PrefabName(string name)
	{
		// Removes every trailing "(Clone)", so "Nest(Clone)(Clone)" becomes "Nest".
		while (name.EndsWith(CLONE)) {
			name = name.Substring(0, name.Length - CLONE.Length);
		}
		return name;
	}
	
	// every scene object under the roots of the active objects (inactive children too), parents first,
	// with its path of names; a name shared by earlier siblings gets "#n". Roots go in order of name and
	// position, so that restored copies of one prefab get the "#n" that they had when saved
	private static void Walk(List<GameObject> objects, List<string> paths)
	{
		List<Transform> roots = new List<Transform>();
		// Climbs from each found object to its root, so every root is listed once.
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject))) {
			Transform root = go.transform;
			while (root.parent != null) {
				root = root.parent;
			}
			if (!roots.Contains(root))
				roots.Add(root);
		}
		// Two roots named "Dragon" at x 3 and x 1 sort with the x 1 one first, so it gets "Dragon"
		// and the other gets "Dragon#1".
		roots.Sort(delegate(Transform a, Transform b) {
			int order = string.CompareOrdinal(a.name, b.name);
			if (order == 0)
				order = a.position.x.CompareTo(b.position.x);
			if (order == 0)
				order = a.position.y.CompareTo(b.position.y);
			if (order == 0)
				order = a.position.z.CompareTo(b.position.z);
			return order;
		});
		Walk(roots, "", objects, paths);
	}
	
	private static void Walk(IEnumerable<Transform> transforms, string parentPath, List<GameObject> objects, List<string> paths)
	{
		Dictionary<string, int> names = new Dictionary<string, int>();
		foreach (Transform t in transforms) {
			// Three siblings named "Rack" get the paths "Rack", "Rack#1" and "Rack#2".
			int n = names.ContainsKey(t.name) ? names[t.name] + 1 : 0;
			names[t.name] = n;
			string path = parentPath + t.name + (n > 0 ? "#" + n : "");
			objects.Add(t.gameObject);
			paths.Add(path);
			List<Transform> children = new List<Transform>();
			// Children are copied into a list first so they can be walked with a fresh name count
			// per parent.
			foreach (Transform child in t) {
				children.Add(child);
			}
			Walk(children, path + "/", objects, paths);
		}
	}
	
	private Dictionary<string, GameObject> GetSavedPrefabs()
	{
		Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		foreach (GameObject prefab in savedPrefabs) {
			// Null entries are ignored; if two prefabs share a name, the later one wins.
			if (prefab != null)
				prefabs[prefab.name] = prefab;
		}
		return prefabs;
	}
}
