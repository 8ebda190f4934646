using UnityEngine;

public class ManagedResources : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad (this.gameObject);
	}
}
