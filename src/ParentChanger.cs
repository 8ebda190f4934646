/*
 * On Start, moves this object under mainParent while keeping its local transform values, then
 * destroys its former parent object.
 */
using UnityEngine;

public class ParentChanger : MonoBehaviour
{
    public Transform mainParent;
    void Start ()
    {
        Transform oldParent;
        oldParent = this.transform.parent;
        if (mainParent !=null)
        {
            this.transform.SetParent(mainParent, false);
            if (oldParent != null)
                Destroy(oldParent.gameObject);
        }
    }
}
