// Unity engine stand-in: UnityEngine.UI.InputField as a state holder: its text (mirrored into its
// text component) with onValueChanged, and onEndEdit that SendOnSubmit raises, as the legacy field does.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, ISubmitHandler
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }

		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected string m_Text = "";
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }

		/// <summary>Setting a different text raises onValueChanged.</summary>
		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value) return;
				m_Text = value;
				UpdateLabel();
				m_OnValueChanged.Invoke(m_Text);
			}
		}

		void UpdateLabel() { if (m_TextComponent != null) m_TextComponent.text = m_Text; }

		/// <summary>Raised when editing ends: onEndEdit with the text.</summary>
		protected void SendOnSubmit() { m_OnEndEdit.Invoke(m_Text); }

		public virtual void OnSubmit(BaseEventData eventData) { }
	}
}
