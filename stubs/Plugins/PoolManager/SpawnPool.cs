// Stands in for PoolManager (Path-o-logical Games): a SpawnPool keeps the instances of each prefab under
// its own object; Spawn reuses a despawned one (or makes a new one), activates it and broadcasts
// OnSpawned(pool); Despawn broadcasts OnDespawned(pool) and deactivates it. Spawned particles and
// sounds are despawned when they have finished.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		readonly Dictionary<Transform, List<Transform>> m_Despawned = new Dictionary<Transform, List<Transform>>();
		readonly Dictionary<Transform, Transform> m_PrefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> m_Spawned = new List<Transform>();

		void Awake()
		{
			if (poolName == "") poolName = name.Replace("Pool", "").Replace("(Clone)", "");
			PoolManager.Pools.Add(this);
		}

		void OnDestroy() { PoolManager.Pools.Remove(this); }

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			if (!m_Despawned.TryGetValue(prefab, out List<Transform> free)) m_Despawned[prefab] = free = new List<Transform>();
			free.RemoveAll(t => t == null);
			Transform inst;
			if (free.Count > 0)
			{
				inst = free[0];
				free.RemoveAt(0);
				inst.position = pos;
				inst.rotation = rot;
				inst.gameObject.SetActive(true);
			}
			else
			{
				inst = Instantiate(prefab, pos, rot);
				inst.name = prefab.name + (m_PrefabOf.Values.Count(p => p == prefab) + 1).ToString("#000");
				inst.SetParent(transform, true);
				m_PrefabOf[inst] = prefab;
				if (!inst.gameObject.activeSelf) inst.gameObject.SetActive(true);
			}
			m_Spawned.Add(inst);
			inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			ParticleSystem emitter = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
			StartCoroutine(DespawnWhenDone(emitter.transform, () => emitter.IsAlive(true)));
			return emitter;
		}

		public AudioSource Spawn(AudioSource prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity); }

		public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
		{
			AudioSource source = Spawn(prefab.transform, pos, rot).GetComponent<AudioSource>();
			source.Play();
			StartCoroutine(DespawnWhenDone(source.transform, () => source.isPlaying));
			return source;
		}

		public void Despawn(Transform instance)
		{
			if (!m_Spawned.Remove(instance))
			{
				Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " has not been spawned by this pool.");
				return;
			}
			instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			if (instance.parent != transform) instance.SetParent(transform, true);
			m_Despawned[m_PrefabOf[instance]].Add(instance);
		}

		public void Despawn(Transform instance, float seconds) { StartCoroutine(DespawnLater(instance, seconds)); }

		IEnumerator DespawnLater(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (m_Spawned.Contains(instance)) Despawn(instance);
		}

		IEnumerator DespawnWhenDone(Transform instance, System.Func<bool> playing)
		{
			yield return null;
			while (m_Spawned.Contains(instance) && playing()) yield return null;
			if (m_Spawned.Contains(instance)) Despawn(instance);
		}
	}

	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		public delegate void OnCreatedDelegate(SpawnPool pool);

		readonly Dictionary<string, SpawnPool> m_Pools = new Dictionary<string, SpawnPool>();
		readonly Dictionary<string, OnCreatedDelegate> m_OnCreated = new Dictionary<string, OnCreatedDelegate>();

		public SpawnPool this[string key]
		{
			get
			{
				if (m_Pools.TryGetValue(key, out SpawnPool pool) && pool != null) return pool;
				throw new KeyNotFoundException("A Pool with the name '" + key + "' not found.");
			}
		}

		/// <summary>Calls createdDelegate with the pool of that name when it is created.</summary>
		public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate)
		{
			m_OnCreated.TryGetValue(poolName, out OnCreatedDelegate d);
			m_OnCreated[poolName] = d + createdDelegate;
		}

		internal void Add(SpawnPool pool)
		{
			m_Pools[pool.poolName] = pool;
			if (m_OnCreated.TryGetValue(pool.poolName, out OnCreatedDelegate d)) d?.Invoke(pool);
		}

		internal void Remove(SpawnPool pool)
		{
			if (m_Pools.TryGetValue(pool.poolName, out SpawnPool p) && ReferenceEquals(p, pool)) m_Pools.Remove(pool.poolName);
		}
	}
}
