// Stands in for TextMesh Pro (namespace TMPro): its text components hold their text and colours (nothing is drawn).
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		[SerializeField] protected string m_text = "";
		[SerializeField] protected Color m_fontColor = Color.white;
		[SerializeField] protected Color32 m_faceColor = new Color32(255, 255, 255, 255);

		public string text { get { return m_text; } set { m_text = value; } }
		public Color color { get { return m_fontColor; } set { m_fontColor = value; } }
		public Color32 faceColor { get { return m_faceColor; } set { m_faceColor = value; } }
	}

	public class TextMeshPro : TMP_Text { }
}
