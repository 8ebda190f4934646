/*
 * On Awake, instantiates the ManagedResoures prefab unless an object named
 * MyManagedResources(Clone) already exists.
 */
using UnityEngine;

public class ResourcesManager : MonoBehaviour {
    public GameObject ManagedResoures;
    public GameObject UI_Blocker;

	// Use this for initialization
    void Awake () {
        if (GameObject.Find ("MyManagedResources(Clone)") == null) {
            Instantiate (ManagedResoures);
        }
    }
}
