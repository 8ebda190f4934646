using UnityEngine;
using PathologicalGames;

/// <summary>
/// Base of the objects spawned from the "ObjectPool" pool. Started runs once the object starts and
/// again on every later spawn, so subclasses can take their spawn position there. Reset, called
/// by the spawners right after a spawn, gives back the prefab's scale, since DeSpawnWithScale
/// shrinks objects before they go back to the pool.
/// </summary>
public class PoolObject : MonoBehaviour
{
    protected Vector3 origScale;
    bool bStarted = false;

    protected virtual void Started() {}

    public virtual void Spawn() {}

    void Awake()
    {
        origScale = transform.localScale;
    }

    void Start()
    {
        bStarted = true;
        Started();
    }

    void OnSpawned(SpawnPool pool)
    {
        if (bStarted)
            Started();
    }

    public void Reset()
    {
        LeanTween.cancel(gameObject);
        transform.localScale = origScale;
    }

    public void DeSpawn(float delay = 0f)
    {
        if (delay > 0f)
            PoolManager.Pools["ObjectPool"].Despawn(transform, delay);
        else
            PoolManager.Pools["ObjectPool"].Despawn(transform);
    }

    /// <summary>
    /// Scales to scale over time, then goes back to the pool.
    /// </summary>
    public void DeSpawnWithScale(Vector3 scale, float time)
    {
        LeanTween.scale(gameObject, scale, time);
        DeSpawn(time);
    }
}
