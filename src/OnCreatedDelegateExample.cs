using PathologicalGames;
using UnityEngine;

// This example shows the use of the PoolManager.Pools.AddOnCreatedDelegate() method.
public class OnCreatedDelegateExample : MonoBehaviour
{
	void Awake() {
		// Registers RunMe to be called with the pool named "Audio" when that pool is created.
		PoolManager.Pools.AddOnCreatedDelegate("Audio", new SpawnPoolsDict.OnCreatedDelegate(RunMe));	
	} // RUN ME method signature must be (SpawnPool pool)
    public void RunMe(SpawnPool pool)
    {
        Debug.Log("Delegate ran for pool " + pool.poolName);
    }
}
