// Stands in for 2D Toolkit's tk2dSprite: its colour only (nothing is drawn).
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	[SerializeField] Color _color = Color.white;

	public Color color { get { return _color; } set { _color = value; } }
}
