/*
 * Forwards a Dropdown's selection changes to a listener object by message name, and exposes the
 * current index, text and option. Awake subscribes only when dropdown is still unset, so assigning
 * the property before Awake skips the subscription.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Dropdown))]
public class UI_Dropdown : MonoBehaviour
{
    public Dropdown dropdown { get; set; }
	public int		Value { get { return dropdown.value; } }
	/// <summary>
	/// Indexes the options by the current value, so it fails when the list has no options.
	/// </summary>
	public string	Text { get { return dropdown.options[dropdown.value].text; } }
	public UnityEngine.UI.Dropdown.OptionData Option { get { return dropdown.options[dropdown.value]; } }

	// Private members
	string		message = "";
	GameObject	listener;

	void	Awake()
	{
		if (dropdown == null)
		{
			dropdown = GetComponent<Dropdown>();
            dropdown.onValueChanged.AddListener(this.onValueChanged);
        }
    }

    public void SetInteractable(bool val)
    {
        if (dropdown)
        {
            dropdown.interactable = val;
        }
    }

    public void AddEventListener(GameObject listener, string message)
	{
		this.listener = listener;
		this.message = message;
	}

	public void SetNewValues(List<string> newValues)
    {
        dropdown.ClearOptions();
        dropdown.AddOptions(newValues);
    }
		
    void	onValueChanged(int val)
    {
		if (listener)
		{
			listener.SendMessage(message, val);
		}
    }
}
