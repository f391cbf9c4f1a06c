// Stand-in for PoolManager (PathologicalGames, not available here): pools spawn copies of their prefabs, reuse despawned ones and send OnSpawned/OnDespawned.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly List<SpawnPool> pools = new List<SpawnPool>();

		public SpawnPool this[string key]
		{
			get
			{
				pools.RemoveAll(p => p == null);
				SpawnPool pool = pools.Find(p => p.poolName == key);
				if (pool == null) throw new KeyNotFoundException("A SpawnPool with the name '" + key + "' does not exist");
				return pool;
			}
		}

		internal void Add(SpawnPool pool) { if (!pools.Contains(pool)) pools.Add(pool); }
		internal void Remove(SpawnPool pool) { pools.Remove(pool); }
	}

	/// <summary>
	/// Unlike PoolManager's PrefabPool, this one has no preloading, instance limit or culling:
	/// instances are made only on demand in Spawn and are kept once despawned.
	/// </summary>
	[System.Serializable]
	public class PrefabPool
	{
		public Transform prefab;
		public List<Transform> spawned = new List<Transform>();
		public List<Transform> despawned = new List<Transform>();

		public PrefabPool() { }
		public PrefabPool(Transform prefab) { this.prefab = prefab; }
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<PrefabPool> prefabPools = new List<PrefabPool>();

		void Awake()
		{
			// As in PoolManager, an unnamed pool takes its GameObject's name without "Pool" ("FxPool" -> "Fx").
			if (poolName == "") poolName = gameObject.name.Replace("Pool", "").Replace("(Clone)", "");
			PoolManager.Pools.Add(this);
		}

		void OnDestroy() { PoolManager.Pools.Remove(this); }

		// What the host calls to give the pool a prefab (a scene sets the prefab list in the inspector).
		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (!prefabPools.Exists(p => p.prefab == prefabPool.prefab)) prefabPools.Add(prefabPool);
		}

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			PrefabPool pp = prefabPools.Find(p => p.prefab != null && p.prefab.name == prefabName);
			if (pp == null) throw new KeyNotFoundException("SpawnPool " + poolName + ": no prefab named '" + prefabName + "'");
			return Spawn(pp, pos, rot);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			PrefabPool pp = prefabPools.Find(p => p.prefab == prefab);
			if (pp == null) CreatePrefabPool(pp = new PrefabPool(prefab));
			return Spawn(pp, pos, rot);
		}

		Transform Spawn(PrefabPool pp, Vector3 pos, Quaternion rot)
		{
			pp.despawned.RemoveAll(t => t == null);
			Transform inst;
			if (pp.despawned.Count > 0)
			{
				inst = pp.despawned[0];
				pp.despawned.RemoveAt(0);
			}
			else
			{
				inst = (Transform)Instantiate(pp.prefab, pos, rot);
				inst.name = pp.prefab.name + (pp.spawned.Count + 1).ToString("000");
			}
			inst.parent = transform;
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
			pp.spawned.Add(inst);
			inst.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			PrefabPool pp = prefabPools.Find(p => p.spawned.Contains(instance));
			if (pp == null)
			{
				Debug.LogError("SpawnPool " + poolName + ": " + instance + " hasn't been spawned from this pool");
				return;
			}
			pp.spawned.Remove(instance);
			if (instance == null) return;
			pp.despawned.Add(instance);
			instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			instance.parent = transform;
			instance.gameObject.SetActive(false);
		}

		public void DespawnAll()
		{
			foreach (PrefabPool pp in prefabPools)
				foreach (Transform inst in pp.spawned.ToArray()) Despawn(inst);
		}

		public bool IsSpawned(Transform instance) { return prefabPools.Exists(p => p.spawned.Contains(instance)); }
	}
}
