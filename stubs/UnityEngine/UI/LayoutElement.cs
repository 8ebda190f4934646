// Unity engine stand-in: UnityEngine.UI.LayoutElement, its sizes kept as state (no layout is run).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
	}
}
