/*
 * Relays pointer presses and submitted text from an InputField to a listener object by message
 * name. AddEventListener and AddSubmitListener write the same listener field, so whichever runs
 * last decides where both messages go.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(InputField))]
public class UI_InputField : MonoBehaviour, IPointerDownHandler {
    // Private Variables
    string message = "";
    string submitMessage = "";
    bool bCanClick = true;
	
	public  GameObject	listener;
    public InputField	inputField { get; set; }

    /// <summary>
    /// Relies on the InputField cached in Start, so using it before Start has run finds inputField
    /// null.
    /// </summary>
    public string Text
    {
        get { return inputField.text; }
        set { inputField.text = value; }
    }

    // Use this for initialization
    void Start () {
        if (inputField == null)
        {
            inputField = GetComponent<InputField>();
        }
    }

    public void SetInteractable(bool val)
    {
        if (inputField)
        {
            inputField.interactable = val;
        }
    }

    public void    AddEventListener(GameObject listener, string message)
	{
		this.listener = listener;
		this.message = message;
	}

    public void    AddSubmitListener(GameObject listener, string submitMessage)
    {
        this.listener = listener;
        this.submitMessage = submitMessage;
    }


    public void OnPointerDown (PointerEventData eventData)
    {
		if (listener != null)
		{
			listener.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}

    public void OnSubmit (string strText)
    {
        inputField.text = strText;

        if (listener != null)
        {
            // Sent without DontRequireReceiver, unlike the press message, so Unity reports a
            // listener that lacks the method.
            listener.SendMessage(submitMessage, strText);
        }
    }
}
