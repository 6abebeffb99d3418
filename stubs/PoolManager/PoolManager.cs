// Stand-in for PoolManager (PathologicalGames): pools by name; spawning reuses a despawned instance or instantiates the prefab, despawning deactivates it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName] { get { return pools[poolName]; } }
		// A pool whose object was destroyed (engine reset, level change) counts as gone.
		public bool ContainsKey(string poolName) { SpawnPool pool; return pools.TryGetValue(poolName, out pool) && pool != null; }

		// Host side: makes a pool on its own GameObject.
		public SpawnPool Create(string poolName)
		{
			SpawnPool pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
			pool.poolName = poolName;
			pools[poolName] = pool;
			return pool;
		}

		public void DestroyAll()
		{
			foreach (SpawnPool pool in pools.Values.ToList()) if (pool != null) Object.Destroy(pool.gameObject);
			pools.Clear();
		}

		internal void Remove(SpawnPool pool)
		{
			if (pool.poolName != null && pools.TryGetValue(pool.poolName, out SpawnPool p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		class Instance { public Transform prefab, item; public bool spawned; }

		public string poolName = "";
		// Prefabs by name, registered by the host (and by spawning a prefab the pool did not hold).
		public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
		/// <summary>
		/// Each pool keeps one flat list of instances and reuses a despawned instance of the same
		/// prefab first. None of the per-prefab limits, preloading or culling that the plug-in's
		/// PrefabPool settings give are applied here.
		/// </summary>
		readonly List<Instance> instances = new List<Instance>();

		public Transform Spawn(string prefabName)
		{
			Transform prefab = Find(prefabName);
			return prefab == null ? null : Spawn(prefab, prefab.position, prefab.rotation);
		}
		public Transform Spawn(string prefabName, Vector3 pos)
		{
			Transform prefab = Find(prefabName);
			return prefab == null ? null : Spawn(prefab, pos, prefab.rotation);
		}
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			Transform prefab = Find(prefabName);
			return prefab == null ? null : Spawn(prefab, pos, rot);
		}
		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot); }
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			if (!prefabs.ContainsKey(prefab.name)) prefabs[prefab.name] = prefab;
			instances.RemoveAll(i => i.item == null);
			Instance inst = instances.FirstOrDefault(i => !i.spawned && i.prefab == prefab);
			if (inst == null)
			{
				inst = new Instance { prefab = prefab, item = (Transform)Object.Instantiate(prefab, pos, rot, transform) };
				instances.Add(inst);
			}
			else
			{
				inst.item.position = pos;
				inst.item.rotation = rot;
			}
			inst.spawned = true;
			inst.item.gameObject.SetActive(true);
			inst.item.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return inst.item;
		}

		public void Despawn(Transform instance)
		{
			Instance inst = instances.FirstOrDefault(i => i.spawned && i.item == instance);
			if (inst == null) { Debug.LogError("SpawnPool " + poolName + ": " + (instance != null ? instance.name : "null") + " was not spawned by this pool."); return; }
			inst.spawned = false;
			instance.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.SetParent(transform);
			instance.gameObject.SetActive(false);
		}

		public void DespawnAll()
		{
			foreach (Instance inst in instances.Where(i => i.spawned && i.item != null).ToList()) Despawn(inst.item);
		}

		public bool IsSpawned(Transform instance) { return instances.Any(i => i.spawned && i.item == instance); }

		Transform Find(string prefabName)
		{
			if (prefabs.TryGetValue(prefabName, out Transform prefab) && prefab != null) return prefab;
			Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName + ".");
			return null;
		}

		void OnDestroy() { PoolManager.Pools.Remove(this); }
	}
}
