/*
 * Holds one lesson content record read from a Hashtable: chapter and lesson numbers plus IDs, a
 * title, and English and Myanmar text. The values are read through PR_Utility. MoreItemInfo is an
 * empty class.
 */
using UnityEngine;
using System.Collections;
using AldaRex;

public class MoreItemInfo
{
}

public class ContentInfo
{
    public int ChapterNum;
    public int LessonNum;
    public string ContentID;
    public string TextID;
    public string Title;
    public string ContentEng;
    public string ContentMM;

    public ContentInfo(Hashtable data)
    {
        SetData(data);
    }

    public void SetData(Hashtable data)
    {
        // The cast to int truncates toward zero, so a parsed value of 3.9 becomes chapter 3.
        ChapterNum = (int)PR_Utility.ParseDouble(data, "chapter_num");
        LessonNum = (int)PR_Utility.ParseDouble(data, "lesson_num");

        ContentID = PR_Utility.ParseString(data, "content_id");
        TextID = PR_Utility.ParseString(data, "text_id");
        Title = PR_Utility.ParseString(data, "title");
        ContentEng = PR_Utility.ParseString(data, "content_eng");
        ContentMM = PR_Utility.ParseString(data, "content_mm");
    }
}
