/*
 * Scene singleton hand marker. Show puts it just in front of a point, grows it with an elastic
 * tween and enables its collider. OnClicked disables the collider and starts holding, after which
 * Update moves the marker to the first touch each frame at z -3. Hide shrinks it to zero and stops
 * holding.
 */
using UnityEngine;
using DG.Tweening;

public class HandPoint : MonoBehaviour {
	private static HandPoint s_Instance;
	public GameObject objHand;

	public static HandPoint instance
	{
		get
		{
			// The first HandPoint that FindObjectOfType returns is cached. If none exists, a
			// message is logged and null is returned.
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (HandPoint)) as HandPoint;
				if (s_Instance == null)
				Debug.Log("Could not locate an HandPoint object. \n You have to have exactly one HandPoint in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	bool bHold;
	Camera cam;
	BoxCollider boxCollider;

	void Awake () 
	{
		cam = Camera.main;
		bHold = false;

		// Awake already calls Hide, but boxCollider is only fetched in Start. The collider is
		// therefore not disabled at that point; only the scale and the hold flag are reset.
		transform.localScale = Vector3.zero;
		Hide ();
	}

	void Start ()
	{
		boxCollider = GetComponent<BoxCollider> ();
	}

	void Update()
	{
		// Movement follows touch input only, so mouse input does not move the marker.
		if (bHold) {
			UpdateMobile();
		}
	}

	void UpdateWindows()
	{
		Vector3 worldPos = cam.ScreenToWorldPoint(Input.mousePosition);
		worldPos.z = -3;
		transform.position = worldPos;
	}

	void UpdateMobile()
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			Vector3 worldPos1 = cam.ScreenToWorldPoint(touch.position);
			worldPos1.z = -3;
			transform.position = worldPos1;
		}
	}

	public void Show (Vector3 pos)
	{
		Vector3 newPos = pos;
		// The marker goes one unit lower in z than the given point.
		newPos.z--;
		transform.position = newPos;
		TweenUtility.ScaleObjectTo(gameObject, new Vector3(1,1,1), LeanTweenType.easeOutElastic, 0.5f);
		if (boxCollider)
		boxCollider.enabled = true;
	}

	public void Hide ()
	{

		TweenUtility.ScaleObjectTo(gameObject, new Vector3(0,0,0), LeanTweenType.easeInQuart, 0.5f);
		
		bHold = false;
		if (boxCollider)
		boxCollider.enabled = false;
	}

	void OnClicked()
	{
		if (boxCollider)
		boxCollider.enabled = false;

		if (!bHold)
		{
			bHold = true;
		}
	}
}
