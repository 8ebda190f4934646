/*
 * Spawns the particle prefab from the named pool at this object's position and rotation every
 * spawnInterval seconds, forever.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleParticleSpawner : MonoBehaviour
{
    public string poolName;
    public ParticleSystem prefab;
    public float spawnInterval = 1.0f;

    void Start()
    {
        StartCoroutine(ParticleSpawner());
    }

    IEnumerator ParticleSpawner()
    {
        while (true) // repeat forever
        {
            // The pool is looked up by name on every pass, so poolName must match a pool
            // registered with PoolManager.
            PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
            yield return new WaitForSeconds(spawnInterval);
        }
    }
}
