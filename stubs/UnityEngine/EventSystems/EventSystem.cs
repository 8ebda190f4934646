// Unity engine stand-in: UnityEngine.EventSystems (UIBehaviour, EventSystem with selection and a UI
// raycast, the event data and the handler interfaces). No input module: the host clicks UI itself.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

	/// <summary>The base of the UI components: Unity's messages as overridable methods.</summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public abstract class AbstractEventData
	{
	}

	public class BaseEventData : AbstractEventData
	{
		readonly EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1 }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public InputButton button { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public float index;
		public int depth;
		public Vector2 screenPosition;
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();
		GameObject m_CurrentSelected;
		bool m_SelectionGuard;

		/// <summary>The first enabled event system; setting one makes it first.</summary>
		public static EventSystem current
		{
			get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; }
			set { if (s_EventSystems.Remove(value)) s_EventSystems.Insert(0, value); }
		}

		public bool alreadySelecting { get { return m_SelectionGuard; } }

		protected override void OnEnable() { s_EventSystems.Add(this); }
		protected override void OnDisable() { s_EventSystems.Remove(this); }

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

		/// <summary>As Unity: the old object gets OnDeselect, the new one OnSelect; selecting during that is refused.</summary>
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			if (selected != m_CurrentSelected)
			{
				if (m_CurrentSelected) foreach (IDeselectHandler h in Handlers<IDeselectHandler>(m_CurrentSelected)) h.OnDeselect(pointer);
				m_CurrentSelected = selected;
				if (selected) foreach (ISelectHandler h in Handlers<ISelectHandler>(selected)) h.OnSelect(pointer);
			}
			m_SelectionGuard = false;
		}

		static IEnumerable<T> Handlers<T>(GameObject go)
		{
			if (!go.activeInHierarchy) yield break;
			foreach (T h in go.GetComponents<T>())
				if (!(h is Behaviour b) || b.enabled) yield return h;
		}

		/// <summary>
		/// The UI objects under the position, topmost (drawn last) first: every active Graphic that is
		/// a raycast target, not under a CanvasGroup that blocks no raycasts, whose RectTransform's
		/// world rectangle contains the position (the UI's world units are screen pixels).
		/// </summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			List<Graphic> drawn = new List<Graphic>();
			foreach (GameObject root in EngineLoop.RootObjects())
				if (root.activeInHierarchy) drawn.AddRange(root.GetComponentsInChildren<Graphic>());
			Vector3[] corners = new Vector3[4];
			for (int i = drawn.Count - 1; i >= 0; i--)
			{
				Graphic g = drawn[i];
				if (!g.enabled || !g.raycastTarget || !(g.transform is RectTransform rt)) continue;
				if (!CanvasGroup.Allows(g.transform, c => c.blocksRaycasts)) continue;
				rt.GetWorldCorners(corners);
				Vector2 p = eventData.position;
				if (p.x < Mathf.Min(corners[0].x, corners[2].x) || p.x > Mathf.Max(corners[0].x, corners[2].x)
					|| p.y < Mathf.Min(corners[0].y, corners[2].y) || p.y > Mathf.Max(corners[0].y, corners[2].y)) continue;
				raycastResults.Add(new RaycastResult { gameObject = g.gameObject, index = raycastResults.Count, depth = i, screenPosition = p });
			}
		}
	}
}
