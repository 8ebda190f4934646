using UnityEngine;

/// <summary>
/// Emits one particle from each ParticleSystem in the emitters list, then returns the object to the
/// pool after a delay, destroys it, or leaves it in place, depending on the overload.
/// </summary>
public class ShurikenParticleController : ParticleController 
{
    protected override void Initialise()
    {

    }

    public void StartEmitter(float stopTime = 1.0f, bool ManualDestroy = false)
    {
        foreach(ParticleSystem obj in emitters)
        {
            obj.Emit(1);
        }

        // With ManualDestroy true, the GameObject is destroyed after stopTime instead of being
        // despawned into the pool through StopEmitter.
        if(ManualDestroy == false)
        {
            Invoke("StopEmitter", stopTime);
        }
        else
        {
            Destroy(gameObject, stopTime);
        }
    }

    public override void StartEmitter(float stopTime = 1.0f)
    {
        foreach(ParticleSystem obj in emitters)
        {
            obj.Emit(1);
        }

        Invoke("StopEmitter", stopTime);
    }

    /// <summary>
    /// No timer is set, so the object stays until something else stops or destroys it.
    /// </summary>
    public void StartEmitterWithoutDestroy()
    {
        foreach(ParticleSystem obj in emitters)
        {
            obj.Emit(1);
        }
    }

    public override void SetDuration(float time = 3.0f)
    {

    }
}
