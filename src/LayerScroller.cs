/*
 * Pooled object that carries a spawn type and scroll settings. Start records the starting position
 * and calls the virtual Initialise hook, and Spawn clears the despawn flags when the object is
 * reused from the pool.
 */
using UnityEngine;

public class LayerScroller : PoolObject
{
    public SpawnType spawnType;
    Vector3 tarPos;
    protected virtual void Initialise()
    {
    }

    // Use this for initialization
    void Start ()
	{
        Initialise();
        bGoingToDespawn = false;
        tarPos = transform.position;
	}

    public override void Spawn()
    {
        bGoingToDespawn = false;
        bManualDestroyed = false;
    }

    public float speed = 5;
    public bool bManualDestroyed;
    public bool bMenu;
    bool bGoingToDespawn;
	void FixedUpdate ()
	{
	}
    // Update is called once per frame
	void Update ()
	{
	}
}
