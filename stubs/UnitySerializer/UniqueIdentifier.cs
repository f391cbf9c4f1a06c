// Stand-in for Unity Serializer's UniqueIdentifier, StoreInformation and EmptyObjectIdentifier (the library is not
// available here): a stable id that save files use to find the object again.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniqueIdentifier : MonoBehaviour
{
	static readonly Dictionary<string, UniqueIdentifier> live = new Dictionary<string, UniqueIdentifier>();
	[SerializeField] string id;

	// Generated once, then kept in the object's serialized state (copies, prefab files, save files).
	// The host sets it on objects a scene would hold, so that save files made in another run find them.
	public string Id
	{
		get { if (string.IsNullOrEmpty(id)) id = Guid.NewGuid().ToString(); return id; }
		set { id = value; }
	}

	// A copy (Instantiate) carries its original's id: it takes a new one.
	void Awake()
	{
		if (live.TryGetValue(Id, out UniqueIdentifier other) && other != this && other != null && other.gameObject != null && other.id == id)
			id = Guid.NewGuid().ToString();
		live[Id] = this;
	}
}

public class StoreInformation : UniqueIdentifier { }

public class EmptyObjectIdentifier : UniqueIdentifier
{
	// Gives every object of the tree that has no identifier an EmptyObjectIdentifier.
	public static void FlagAll(GameObject root)
	{
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			if (t.GetComponent<UniqueIdentifier>() == null) t.gameObject.AddComponent<EmptyObjectIdentifier>();
	}
}
