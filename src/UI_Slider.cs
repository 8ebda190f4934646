/*
 * Mirrors a Slider's value into an optional Text label and forwards each change to a listener
 * object by message name.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class UI_Slider : MonoBehaviour
{
	public Text txtValue;
    public Slider slider { get; set; }
    
    public float Value
    {
        get { return (slider.value); }
        // Setting the value through the Slider raises onValueChanged when the value changes, so
        // the label and listener update just as after a drag.
        set { slider.value = value; }
    }

    // Private members
    string		message = "";
	GameObject	listener;
    

    void Awake()
    {
        if (slider == null)
        {
            slider = GetComponent<Slider>();
            slider.onValueChanged.AddListener(this.onValueChanged);
        }

        // The label starts from the slider's current value, before any change event arrives.
        if (txtValue != null)
        {
            txtValue.text = slider.value.ToString();
        }
    }

    void Start()
    {
        
    }

    public void SetInteractable(bool val)
    {
        if (slider)
        {
            slider.interactable = val;
        }
    }

	public void	AddEventListener(GameObject listener, string message)
	{
		this.listener = listener;
		this.message = message;
	}

    void	onValueChanged(float val)
    {
		if (listener)
		{
			listener.SendMessage(message, val);
		}

        if (txtValue != null)
        {
            txtValue.text = val.ToString();
        }
    }

    
}
