// Stand-in for Unity Serializer's LevelSerializer (the library is not available here): saves a GameObject tree to a
// file under Application.persistentDataPath and loads it back into the scene, in the JSON format of
// UnityEngine.ObjectTree (stubs/UnityEngine/ObjectTree.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class LevelSerializer
{
	static readonly List<string> prefabFolders = new List<string>();
	static readonly Dictionary<string, string> prefabOf = new Dictionary<string, string>();
	static readonly SaveRules rules = new SaveRules();

	// True from the start of a load until OnDeserialized has been sent.
	public static bool IsDeserializing { get { return LevelLoader.busy; } }

	// Objects made from a prefab of this Resources folder are saved with its path and made from it again on load.
	public static void AddPrefabPath(string resourcesFolder)
	{
		if (!prefabFolders.Contains(resourcesFolder)) prefabFolders.Add(resourcesFolder);
		prefabOf.Clear();
	}

	// A root without an identifier gets an EmptyObjectIdentifier on every unidentified object of its tree first.
	public static void SaveObjectTreeToFile(string path, GameObject root)
	{
		if (root.GetComponent<UniqueIdentifier>() == null) EmptyObjectIdentifier.FlagAll(root);
		string file = Application.persistentDataPath + "/" + path;
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, ObjectTree.Write(root, rules));
	}

	// Objects are matched by their stored id (children of a matched object also by name); missing ones are made
	// from their prefab or built with their components. Creation and data happen now (Awake runs before the data
	// is set); OnDeserialized reaches each loaded object after the next physics step, then onComplete is called.
	public static void LoadObjectTreeFromFile(string path, Action<LevelLoader> onComplete = null)
	{
		string file = Application.persistentDataPath + "/" + path;
		if (!File.Exists(file))
		{
			Debug.LogWarning("LevelSerializer: no file " + file);
			return;
		}
		LevelLoader loader = LevelLoader.Begin();
		List<GameObject> tree = null;
		try { tree = ObjectTree.Read(File.ReadAllText(file), rules); }
		catch (Exception e) { Debug.LogException(e); }
		loader.Finish(tree, onComplete);
	}

	static string PrefabPath(string name)
	{
		int clone = name.IndexOf("(Clone)");
		if (clone >= 0) name = name.Substring(0, clone).TrimEnd();
		string key = Application.dataPath + "|" + name;
		if (!prefabOf.TryGetValue(key, out string path))
			prefabOf[key] = path = prefabFolders.Select(folder => folder + "/" + name)
				.FirstOrDefault(p => File.Exists(Path.Combine(Application.dataPath, "Resources", p + ".prefab")));
		return path;
	}

	// Save files keep public fields (unless the class is [DoNotSerializePublic]), [SerializeThis] ones and, in a
	// [SerializeAll] class, all; never [DoNotSerialize] ones. Stand-in classes keep the fields Unity serializes.
	sealed class SaveRules : ObjectTree.Rules
	{
		internal override bool matchExisting { get { return true; } }
		internal override bool Keeps(Type componentType) { return !componentType.IsDefined(typeof(DoNotSerialize), true); }
		internal override string Id(GameObject go) { UniqueIdentifier u = go.GetComponent<UniqueIdentifier>(); return u != null ? u.Id : null; }
		internal override string Prefab(GameObject go) { return PrefabPath(go.name); }

		internal override IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(UnityEngine.Object); t = t.BaseType)
			{
				bool stub = t.Assembly == typeof(LevelSerializer).Assembly;
				bool all = t.IsDefined(typeof(SerializeAll), false), noPublic = t.IsDefined(typeof(DoNotSerializePublic), false);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(DoNotSerialize), false) || f.FieldType.IsDefined(typeof(DoNotSerialize), false)
						|| typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (stub ? f.IsPublic || f.IsDefined(typeof(SerializeField), false) : all || f.IsDefined(typeof(SerializeThis), false) || f.IsPublic && !noPublic)
						yield return f;
				}
			}
		}
	}
}
