// Unity engine stand-in: UnityEngine.UI.LayoutElement, an empty component (no layout is run).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
	}
}
