using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
  private Transform camera;//a variable to store the camera

	/// <summary>
	/// Requires an object tagged "3DCamera" with a Camera component to exist when Start runs.
	/// </summary>
	void Start(){
    camera = GameObject.FindWithTag("3DCamera").GetComponent<Camera>().transform;
	}

	void Update(){
		//the actual code to make this object billboard to face the camera
		transform.LookAt(transform.position + camera.rotation * Vector3.forward, camera.rotation * Vector3.up); //first vector is for forward direction, second vector is the up direction
	}
}
