using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_UnityInputField : InputField
{
	GameObject listener;
	string		onSelectMessage;
	string		onSubmitMessage;

    protected override void Start()
    {
        base.Start();

        // Each handler set in the inspector is switched off and replaced by one that resends the
        // text only when no other selection is in progress. Its target must be a Component.
        for (int i = 0; i < onEndEdit.GetPersistentEventCount(); i++)
        {
            // A per-iteration copy, so each lambda keeps its own index.
            int index = i;

			// disable the onEndEdit action(or it'll receive text twice when we hit enter)
            onEndEdit.SetPersistentListenerState(index, UnityEngine.Events.UnityEventCallState.Off);

            // instead submit only on selecting other things(after hitting enter)
            // or clicking other things(may include non-selectables)
			onEndEdit.AddListener(text =>
			{
				// (if we hit enter)if nothing else is currently selected, detect text changed
				if (!EventSystem.current.alreadySelecting)
				{
					((Component)onEndEdit.GetPersistentTarget(index)).SendMessage(
						onEndEdit.GetPersistentMethodName(index),
						text);
				}
			});
        }
    }

	public void	AddEventListener(GameObject listener, string onSelect, string onSubmit)
	{
		this.listener = listener;
		this.onSelectMessage = onSelect;
		this.onSubmitMessage = onSubmit;

		SendOnSubmit ();
	}

	void	TextEntered(InputField inputField) {
		Debug.Log("Text Edited");
	}

	public override void	OnSelect(BaseEventData eventData)
	{
		base.OnSelect(eventData);

		if (listener != null)
		{
			// The field itself is passed, not its text.
			listener.SendMessage(onSelectMessage, this);
		}
	}

	public override void	OnSubmit(BaseEventData eventData)
	{
		base.OnSubmit(eventData);

		if (listener != null)
		{
			listener.SendMessage(onSubmitMessage, this);
		}

		// hook to next control
		Selectable nextSelectable = FindSelectableOnRight ();
		// If nothing is to the right, the selectable below is tried. With neither, nothing stays
		// selected.
		nextSelectable = nextSelectable != null ? nextSelectable : FindSelectableOnDown ();
		EventSystem.current.SetSelectedGameObject(
			nextSelectable != null ? nextSelectable.gameObject : null
		);
	}
}
