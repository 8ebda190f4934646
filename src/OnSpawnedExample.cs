using UnityEngine;

/// <summary>
/// Implementing this class and placing this script on a prefab allows you to respond to calls
/// to pool.Spawn() and pool.Despawn().  No need to register with the pool or anything, simply
/// just implement the methods desired to get called.
/// </summary>
public class OnSpawnedExample : MonoBehaviour
{
	/// <summary>
	/// The pool finds this method by name, so renaming it or changing its parameter stops the call.
	/// </summary>
	private void OnSpawned(PathologicalGames.SpawnPool pool)
	{
		Debug.Log(
			string.Format("OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.", 
				name, pool.poolName));
	}

	/// <summary>
	/// Same rule as OnSpawned: the name and the single SpawnPool parameter must stay as they are.
	/// </summary>
	private void OnDespawned(PathologicalGames.SpawnPool pool)
	{
		Debug.Log(
			string.Format("OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.", 
		    name, pool.poolName));
	}
}
