/*
 * Defines the answer boxes used by the minigames. Each box shows either a sprite or a text and
 * uses the sprite name or the text as its ID. A click on its QuadButton broadcasts an
 * "AnswerClicked" message with an Answer that carries that ID and the box itself. A box can also
 * follow a parent transform's position every frame.
 */
using UnityEngine;
using TMPro;

// An item's details, passed as the parameter of our messages.
public class Answer {
	public string strID;
	public string strAnswer;
	public GameObject sender;

	/// <summary>
	/// The ID also serves as the answer text. The two-string constructor sets no sender, so sender
	/// stays null.
	/// </summary>
	public Answer (string id, GameObject sender)
	{
		strID = id;
		strAnswer = id;
		this.sender = sender;
	}

	public Answer (string id, string answer)
	{
		strID = id;
		strAnswer = answer;
	}
}

public class AnswerBox_Minigame : PoolObject {
	
	public SpriteRenderer Icon;
	public TextMeshPro txtAnswer;
	public bool bFixedRotation;
	public string strID;
	protected QuadButton btnAnswer;
	
	public Transform parentTransform {
		get;
		set;
	}
	
	public virtual void Initialise (Sprite sprite)
	{
		Icon.sprite = sprite;
		strID = sprite.name;
	}
	public virtual void Initialise (string strText)
	{
		if (txtAnswer)
		{
			txtAnswer.text = strText;
			strID = strText;
		}
	}
	
	protected override void Started ()
	{
		btnAnswer = GetComponent <QuadButton> ();
		btnAnswer.AddEventListener(gameObject, "onButtonClicked");
	}
	
	void Update ()
	{
		if (parentTransform)
		{
			transform.position = parentTransform.position;
		}
	}
	
	private void onButtonClicked ()
	{
		// A box whose ID was never set sends nothing and only logs its object name.
		if (strID != "") {
			Messenger<Answer>.Invoke ("AnswerClicked", new Answer (strID, gameObject));
		} else {
			UnityEngine.Debug.Log ("You miss to attach something on " + gameObject.name);
		}
	}
}
