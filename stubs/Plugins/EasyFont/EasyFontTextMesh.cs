// Stands in for EasyFont's EasyFontTextMesh: its text only (nothing is drawn).
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";

	public string Text { get { return _text; } set { _text = value; } }
}
