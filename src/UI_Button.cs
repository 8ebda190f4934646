/*
 * Wraps a UI Button with click forwarding, press feedback and click throttling. Awaked caches the
 * Button and any Toggle, hooks onClicked to the click event, and records the icon colour and scale
 * that later resets return to. A click is passed on only when both this button's own flag and the
 * shared GlobalVariables.canButtonClick flag allow it. The click then closes both flags, and
 * SetClickable reopens them after a delay, so one click briefly blocks every control that checks
 * the shared flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class UI_Button : FontSelector, IPointerEnterHandler, IPointerDownHandler, IPointerExitHandler
{
    public bool bScaleOnClicked = true;
    public int btnIndex = -1;
    
    public Button	btnMain { get; set; }
    public Image	icon;
    public GameObject	listener;
	
	public AudioClip audioHover;
	public AudioClip audioClicked;

    // Private Variables
    string message = "";
    string popupMessage = "";
	bool	bCanClick = true;
    Vector3 origScale;
    public Toggle uiToggle { get; set; }
    Color origIconColor;


    protected override void	Awaked()
    {
        if (btnMain == null)
        {
            btnMain = GetComponent<Button>();
        }

        if (uiToggle == null)
        { 
            uiToggle = GetComponent<Toggle>();
        }

        if (btnMain != null)
        {
            btnMain.onClick.AddListener(() =>
            {
                onClicked();
            });
        }

        if (icon != null)
            origIconColor = icon.color;

        // Captured once here; the press and release tweens scale relative to this value.
        origScale = transform.localScale;
    }

	void OnEnable()
	{
		// Each time the object is enabled, its clicks are ignored for 0.7 seconds until
		// SetClickable runs, and that call also reopens the shared flag.
		bCanClick = false;
        Invoke("SetClickable", 0.7f);
	}

	protected override void Started()
	{
		base.Started();
	}

    protected void SetClickable()
    {
        GlobalVariables.canButtonClick = true;
        bCanClick = true;
    }

    public void SetButtonColor(Color newColor)
    {
        if (btnMain != null)
        {
            btnMain.image.color = newColor;
        }
    }

    public void SetIconColor(Color newColor)
    {
        if (icon != null)
            icon.color = newColor;
    }

    public void ResetIconColor()
    {
        if (icon != null)
            icon.color = origIconColor;
    }

    public void SetInteractable(bool val)
    {
        if (btnMain == null)
        {
            btnMain = GetComponent<Button>();
        }

        if (uiToggle == null)
        {
            uiToggle = GetComponent<Toggle>();
        }

        if (btnMain)
        {
            btnMain.interactable = val;
        }
    }

    public bool IsToggleOn()
    {
        if (uiToggle == null)
        {
            uiToggle = GetComponent<Toggle>();
        }
        return false;
    }

    public void SetToggle(bool val)
    {
        if (uiToggle == null)
        {
            uiToggle = GetComponent<Toggle>();
        }
    }

	public void AddEventListener(GameObject listener, string message, string popupMessage = "onSelectionChanged")
	{
		// Runs the Started hook before storing the listener and message that onClicked uses.
		Started();
		this.listener = listener;
		this.message = message;
        this.popupMessage = popupMessage;
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
		if (audioHover != null) {
			SoundManager.instance.PlayAudioClip (audioHover, Vector3.zero, 1f, 1f);
		}
        // A press grows the button to 1.05 times its recorded scale over 0.1 seconds; leaving the
        // button or a completed click tweens it back.
        if (bScaleOnClicked)
            LeanTween.scale(gameObject, origScale * 1.05f, 0.1f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (bScaleOnClicked)
            LeanTween.scale(gameObject, origScale, 0.1f);
    }

	protected virtual void	onClicked()
	{
		if (!bCanClick) return;

        if (!GlobalVariables.canButtonClick)
            return;

		if (audioClicked != null && SoundManager.instance != null) {
			SoundManager.instance.PlayAudioClip (audioClicked, Vector3.zero, 1f, 1f);
		}

		if (listener != null)
		{
			// btnIndex is sent as the argument so one listener can tell several buttons apart; a
			// listener without the method is ignored.
			listener.SendMessage(message, btnIndex, SendMessageOptions.DontRequireReceiver);
		}

        if (bScaleOnClicked)
        {
            LeanTween.scale(gameObject, origScale, 0.1f);
        }

        // For example, a click accepted at time t means the next click on any gated control is
        // accepted at t + 0.6 at the earliest.
        bCanClick = false;
        GlobalVariables.canButtonClick = false;
        Invoke("SetClickable", 0.6f);
    }

    protected virtual void onSelectionChanged()
    {
        
    }
}
