/*
 * Holds one minigame question built from a parsed Hashtable. SetData reads the id, question,
 * answer and three lists. It then parses the answer string, ignoring case, as both a sprite enum
 * and an object enum, and each falls back to None when parsing fails.
 */
using System.Collections;
using AldaRex;
using System;
public class Question_Minigame
{
    public string ID;
	public string Question;	
	public string Answer;
	public ArrayList AnswersList;	
	public ArrayList QuestionsList;	
	public ArrayList AnswerIndexesList;	
	public ReadingMinigameSprite spriteType;
	public MinigameObjectType objectType;

    public Question_Minigame(Hashtable dataTable)
	{
		AnswersList = new ArrayList ();
        SetData(dataTable);
    }

    public void SetData(Hashtable dataTable)
    {
        ID = PR_Utility.ParseString(dataTable, "id");
        Question = PR_Utility.ParseString(dataTable, "question");
		Answer = PR_Utility.ParseString(dataTable, "answer");
		AnswersList = PR_Utility.ParseArrayList(dataTable, "answers");
		QuestionsList = PR_Utility.ParseArrayList(dataTable, "questions");
		AnswerIndexesList = PR_Utility.ParseArrayList(dataTable, "answer_indexes");

		try 		{
			// Enum.Parse throws on a null, empty or unknown name, which the catch turns into None.
			// A numeric string such as "5" parses to value 5 even if no member has that value.
			spriteType = (ReadingMinigameSprite) Enum.Parse (typeof (ReadingMinigameSprite), Answer, true);
		} catch (Exception) {
			spriteType = ReadingMinigameSprite.None;
		}

		try 		{
			objectType = (MinigameObjectType) Enum.Parse (typeof (MinigameObjectType), Answer, true);
		} catch (Exception) {
			objectType = MinigameObjectType.None;
		}
    }
    
	public int GetSpriteIndex()
	{ 
		// The result is the sprite enum's underlying integer, which is 0 or more only as far as
		// the enum's values are.
		return (int) spriteType;
	}
}
