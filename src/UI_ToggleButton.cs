/*
 * Forwards a Toggle's on and off changes to a listener object under two message names, with
 * throttling. Start caches the Toggle, hooks onClicked to its value change, and then runs the
 * virtual Started hook for subclasses. Turning the toggle on also closes the shared
 * GlobalVariables.canButtonClick flag used by UI_Button, and MakeClickable reopens it 0.2 seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Toggle))]
public class UI_ToggleButton : MonoBehaviour
{
    protected Toggle		btnMain;

    GameObject      listener;
    string          message = "";
    string          deselectedMessage = "";

    bool bClickable = true;


    protected virtual void Started()
    {
    }

    void Start()
    {
        if (btnMain == null)
        {
            btnMain = GetComponent<Toggle>();
        }
        if (btnMain != null)
        {
            btnMain.onValueChanged.AddListener((isOn) =>
            {
                onClicked(isOn);
            });
        }
        else
        {
            Debug.Log("No Toggle component existed yet in the game object : " + name);
        }

        Started();
    }

    public virtual void ToggleOnOff(bool val)
    {
        if (btnMain == null)
        {
            btnMain = GetComponent<Toggle>();
        }
        if (btnMain)
        {
            // Setting isOn fires onValueChanged when the value changes, so this takes the same
            // onClicked path as a user tap.
            btnMain.isOn = val;
        }
    }

    public void SetToggleGroup(ToggleGroup group)
    {
        if (btnMain == null)
        {
            btnMain = GetComponent<Toggle>();
        }
            
        btnMain.group = group;
    }

    public void SetInteractable(bool val)
    {
        if (btnMain == null)
        {
            btnMain = GetComponent<Toggle>();
        }
        btnMain.interactable = val;
    }

    public bool IsOn()
    {
		// Returns false when no Toggle has been found yet.
		return btnMain && (btnMain.isOn);
    }
		

	public void	AddEventListener(GameObject listener, string message, string deselectedMessage = "")
	{
		this.listener = listener;
		this.message = message;
        this.deselectedMessage = deselectedMessage;
	}


    void onClicked(bool val)
    {
        if (!GlobalVariables.canButtonClick)
            return;

        if (listener != null && bClickable)
        {
            // Changes within 0.2 seconds of the last forwarded one are dropped, not queued.
            bClickable = false;
            Invoke("MakeClickable", 0.2f);

            // Branches on the toggle's current state, which matches val for a change that has just
            // been applied.
            if (IsOn())
            {
                listener.SendMessage(message, val, SendMessageOptions.DontRequireReceiver);
                GlobalVariables.canButtonClick = false;
            }
            else
                listener.SendMessage(deselectedMessage, val, SendMessageOptions.DontRequireReceiver);
        }
    }

    void MakeClickable()
    {
        bClickable = true;
        GlobalVariables.canButtonClick = true;
    }
}
