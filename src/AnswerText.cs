/*
 * Pooled text label whose SetText sets both the shown string and its face colour.
 */
using UnityEngine;
using TMPro;

public class AnswerText : PoolObject {
	
	public TextMeshPro txtStatus;
	
	protected override void Started ()
	{
	}
	
	public void SetText (string strText, Color newColor)
	{
		txtStatus.text = strText;
		txtStatus.faceColor = newColor;
	}
}
