using UnityEngine;

/// <summary>
/// A text that the on-screen keyboard (Box_Keyboard) writes into. The keyboard sets Text as the
/// keys are pressed, then calls OnSubmit with the typed text on Enter, or with "" when it is closed;
/// the text itself is left as it is and submitMessage is sent to listener with that string.
/// </summary>
public class UI_Text : FontSelector
{
	public GameObject listener;
	public string submitMessage = "";

	public void OnSubmit(string strText)
	{
		if (listener != null && submitMessage != "")
		{
			listener.SendMessage(submitMessage, strText, SendMessageOptions.DontRequireReceiver);
		}
	}
}
