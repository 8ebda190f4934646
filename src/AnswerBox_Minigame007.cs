/*
 * Numbered answer box that stores an index, shows it in Myanmar digits and sets the answer text
 * and ID.
 */
using UnityEngine;
using TMPro;

public class AnswerBox_Minigame007 : AnswerBox_Minigame {
	
	public int index
	{
		get;
		set;
	}

	public TextMeshPro txtIndex;

	public void Initialise (int index, string strText)
	{
		this.index = index;

		if (txtIndex)
		{
			txtIndex.text = GlobalVariables.ConvertToZawgyi (index.ToString());
		}

		if (txtAnswer)
		{
			txtAnswer.text = strText;
			strID = strText;
		}
	}
}
