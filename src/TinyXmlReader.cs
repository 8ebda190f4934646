/// <summary>
/// Forward-only scanner over an XML string. Each Read moves to the next '&lt;' and sets tagName and
/// isOpeningTag. For opening tags it also sets content to the trimmed text up to the next '&lt;'.
/// Tracing "&lt;a&gt;hi&lt;/a&gt;": the first Read gives opening "a" with content "hi", and the
/// second gives closing "a". Read(endingTag) returns false on the closing tag with that name, so a
/// read loop stops there. Text after a space inside a tag is skipped, so attributes are not read.
/// </summary>
public class TinyXmlReader
{
    private int idx;
    public bool isOpeningTag;
    private string xmlString = "";
    public string tagName = "";
    public string content = "";

    public TinyXmlReader(string newXmlString)
    {
        xmlString = newXmlString;
    }

    private int IndexOf(char ch, int startIndex)
    {
        for (int i = startIndex; i < xmlString.Length; i++)
        {
            if (xmlString[i] == ch)
                return i;
        }
        return -1;
    }

    public bool Read()
    {
        // Once idx becomes -1 the search is skipped, and every later Read returns false.
        if (idx > -1)
            idx = xmlString.IndexOf("<", idx);

        if (idx == -1)
            return false;

        idx++;

        int closeIndex = IndexOf('>', idx);
        int nameEndIndex = IndexOf(' ', idx);
        // The name ends at the first space or at '>', whichever comes first; a space after '>' is
        // ignored.
        if (nameEndIndex == -1 || closeIndex < nameEndIndex)
            nameEndIndex = closeIndex;

        if (closeIndex == -1)
            return false;

        tagName = xmlString.Substring(idx, nameEndIndex - idx);
        // idx is left on '>', so the content and the next search start just after it.
        idx = closeIndex;

        if (tagName.StartsWith("/"))
        {
            isOpeningTag = false;
            tagName = tagName.Remove(0, 1);
        }
        else
        {
            isOpeningTag = true;
        }

        if (isOpeningTag)
        {
            int nextTagIndex = xmlString.IndexOf("<", idx);
            // An opening tag with no later '<' still sets tagName, but Read returns false.
            if (nextTagIndex == -1)
                return false;

            // Closing tags leave content as it was from the previous opening tag.
            content = xmlString.Substring(idx + 1, nextTagIndex - idx - 1);
            content = content.Trim();
        }

        return true;
    }

    public bool Read(string endingTag)
    {
        bool bResult = Read();
        if (tagName == endingTag && !isOpeningTag)
            bResult = false;
        return bResult;
    }
}
