// Stand-in for Unity Serializer's LevelLoader (the library is not available here): a hidden helper object that
// finishes a load after the next physics step, as the library does, by sending OnDeserialized to the loaded tree.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
	static readonly List<LevelLoader> loading = new List<LevelLoader>();

	internal static bool busy
	{
		get
		{
			loading.RemoveAll(l => l == null || l.gameObject == null);
			return loading.Count > 0;
		}
	}

	internal static LevelLoader Begin()
	{
		var go = new GameObject("LevelLoader");
		go.hideFlags = HideFlags.HideAndDontSave;
		DontDestroyOnLoad(go);
		LevelLoader loader = go.AddComponent<LevelLoader>();
		loading.Add(loader);
		return loader;
	}

	internal void Finish(List<GameObject> tree, Action<LevelLoader> onComplete)
	{
		if (tree == null) { End(); return; }
		StartCoroutine(Finishing(tree, onComplete));
	}

	IEnumerator Finishing(List<GameObject> tree, Action<LevelLoader> onComplete)
	{
		yield return new WaitForFixedUpdate();
		foreach (GameObject go in tree)
			if (go != null) go.SendMessage("OnDeserialized", SendMessageOptions.DontRequireReceiver);
		End();
		if (onComplete != null) onComplete(this);
	}

	void End()
	{
		loading.Remove(this);
		Destroy(gameObject);
	}
}
