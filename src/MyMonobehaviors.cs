/*
 * Routes Unity's Start and Update messages to overridable Initialise and ObjectUpdate hooks for
 * subclasses.
 */
using UnityEngine;

public class MyMonoBehaviors : MonoBehaviour
{
    protected virtual void Initialise()
    {

    }

    void Start()
    {
        Initialise();
    }

    protected virtual void ObjectUpdate()
    {

    }

    void Update()
    {
        ObjectUpdate();
    }

    public void StopAllAnimation()
    {
        GetComponent<Animation>().Stop();
    }
}
