// Stands in for 2D Toolkit's tk2dButton: a click (Unity's OnMouseUpAsButton message, which the host's
// tap sends) sends messageName to targetObject.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";

	void OnMouseUpAsButton()
	{
		if (targetObject != null && messageName != "") targetObject.SendMessage(messageName);
	}
}
