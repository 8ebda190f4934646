/*
 * Cycles a particle prefab through a named SpawnPool forever. After each interval it spawns one
 * emitter and waits until it has finished, then spawns a second that the pool despawns after two
 * seconds, waits two seconds, and spawns a third. The pool, position and rotation are fetched
 * once, before the loop.
 */
using System.Collections;
using UnityEngine;

public class ParticleWaitTest : MonoBehaviour
{
    public string particlesPoolName;
    public ParticleSystem particleSystemPrefab;
    public float spawnInterval = 0.25f;

    private IEnumerator Start()
    {
        PathologicalGames.SpawnPool particlesPool =
            PathologicalGames.PoolManager.Pools
            [particlesPoolName];

        ParticleSystem prefab =
            particleSystemPrefab;
        Vector3 prefabXform =
            particleSystemPrefab.transform.position;
        Quaternion prefabRot =
            particleSystemPrefab.transform.rotation;

        while (true)
        {
            yield return
                new WaitForSeconds(spawnInterval);

            ParticleSystem emitter =
                particlesPool.Spawn(prefab, prefabXform,
                                     prefabRot);

            // IsAlive(true) also counts child systems; it is checked only every 3 seconds, so the
            // loop can resume up to 3 seconds after the effect ends.
            while (emitter.IsAlive(true))
            {
                yield return new WaitForSeconds(3f);
            }

            ParticleSystem p = particlesPool.Spawn(prefab, prefabXform, prefabRot);
            particlesPool.Despawn(p.transform, 2.0f);

            yield return new WaitForSeconds(2.0f);

            particlesPool.Spawn(prefab, prefabXform, prefabRot);

        }

    }
}
