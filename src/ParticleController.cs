/*
 * Base for pooled particle effects. Awake creates an empty emitters list and then calls the
 * Initialise hook. StartEmitter schedules StopEmitter, which despawns this transform into the
 * "ObjectPool" pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleController : MonoBehaviour
{
    protected ArrayList emitters;
    protected Transform parentObject;
    protected int emitterCount;

    protected virtual void Initialise()
    {

    }

	void Awake () 
    {
        emitters = new ArrayList();
        Initialise();
	}

    public virtual void StartEmitter(float stopTime = 1.0f)
    {
        // A stopTime of zero schedules nothing, so the effect stays spawned until StopEmitter is
        // called directly.
        if(stopTime != 0.0f)
        {
            Invoke("StopEmitter", stopTime);
        }
    }

    public virtual void StopEmitter()
    {
        PoolManager.Pools["ObjectPool"].Despawn(transform);
    }

    public virtual void SetDuration(float time = 3.0f)
    {

    }
}
