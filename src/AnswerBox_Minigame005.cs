/*
 * Turns an answer box into a drop target for "Question" objects. While such a trigger overlaps the
 * box, the box is marked selected and shrinks to 0.9 scale. When a "PlacedAnswer" message arrives
 * while the box is selected and the Timer is running, the question's CorrectIndex is checked
 * against this box's index, and the result is broadcast as "AnswerChosen".
 */
using UnityEngine;
using TMPro;

public class AnswerBox_Minigame005 : AnswerBox_Minigame {
	
	protected bool bActive;
	protected bool bSelected;
	public int index
	{
		get;
		set;
	}
	
	/// <summary>
	/// This override does not call the base Started. As a result, no QuadButton click listener is
	/// registered for this box.
	/// </summary>
	protected override void Started ()
	{
		bActive = true;
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (!bActive)
			return;

		if (collider.tag == "Question") {
			bActive = true;
			bSelected = true;
			TweenUtility.ScaleObjectTo (gameObject, new Vector3 (0.9F, 0.9F, 0.9f), LeanTweenType.easeInQuart, 0.2F);
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if (!bActive)
			return;

		if (collider.tag == "Question") {
			bSelected = false;
			TweenUtility.ScaleObjectTo (gameObject, new Vector3 (1.0F, 1.0F, 1.0f), LeanTweenType.easeInQuart, 0.2F);
		}
	}

	protected void OnEnable()
	{
		Messenger<GameObject>.AddListener("PlacedAnswer", PlacedAnswer);
	}
	
	
	protected void OnDisable()
	{
		Messenger<GameObject>.RemoveListener("PlacedAnswer", PlacedAnswer);
	}

	void PlacedAnswer(GameObject answer)
	{
		// Every enabled box receives each "PlacedAnswer" message, so only the box that currently
		// overlaps the question acts on it.
		if (!bActive || !bSelected || !Timer.instance.IsTimerActive())
			return;

		Debug.Log ("Added answer to the box : " + bSelected);
		// On a match, the box spawns green stars, despawns the question and copies the question's
		// text into itself. On a mismatch, it spawns red stars and the question is left in place.
		if (answer.GetComponent <Question> ().CorrectIndex == index) {
			SpawnManager.instance.SpawnParticle (ParticleType.Particle_Stars_Green, transform.position, 3);
			Debug.Log ("Correct");
			bSelected = false;
			answer.GetComponent <Question> ().DespawnWithScale ();
			txtAnswer.text = answer.GetComponent <Question> ().txtQuestion.text;
		Messenger<bool>.Invoke ("AnswerChosen", true);
		}
		else {
			SpawnManager.instance.SpawnParticle (ParticleType.Particle_Stars_Red, transform.position, 3);
			bSelected = false;
			Messenger<bool>.Invoke ("AnswerChosen", false);
		}
	}
}
