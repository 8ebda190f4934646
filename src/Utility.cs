using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Small game helpers: shuffling, the quality level for the device, the side offset for screens
/// wider or narrower than 16:9, and line wrapping for the EasyFont texts.
/// </summary>
public static class Utility
{
    /// <summary>
    /// Returns a new list holding the same items in random order (Fisher-Yates over
    /// UnityEngine.Random); the given list is left as it was.
    /// </summary>
    public static List<T> ShuffleList<T>(List<T> list)
    {
        List<T> result = new List<T>(list);
        for (int i = result.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T temp = result[i];
            result[i] = result[j];
            result[j] = temp;
        }
        return result;
    }

    public static ArrayList ShuffleArrayList(ArrayList list)
    {
        return new ArrayList(ShuffleList(new List<object>(list.ToArray())));
    }

    /// <summary>
    /// The quality level for the device's memory: the lowest under 1 GB, the middle one under 2 GB,
    /// otherwise the highest.
    /// </summary>
    public static int OptimizeQualitySetting()
    {
        int maxLevel = QualitySettings.names.Length - 1;
        if (SystemInfo.systemMemorySize < 1024)
            return 0;
        if (SystemInfo.systemMemorySize < 2048)
            return maxLevel / 2;
        return maxLevel;
    }

    /// <summary>
    /// How far the left side moves right (and the right side left) so that both sides sit at the
    /// screen edges: half the width difference to a 16:9 screen, in world units of a view 10 units
    /// high. A wider screen gives a negative x, so the sides move outwards.
    /// </summary>
    public static Vector3 GetOffsetPos()
    {
        float aspect = (float)Screen.width / Screen.height;
        float halfHeight = 5f;
        return new Vector3((16f / 9f - aspect) * halfHeight, 0f, 0f);
    }

    /// <summary>
    /// Breaks text into lines of at most charsPerLine characters. With bWordWrap the breaks go at
    /// spaces (a longer word stays on its own line); otherwise every charsPerLine characters.
    /// Existing line breaks are kept.
    /// </summary>
    public static string lineWrap(string text, int charsPerLine, bool bWordWrap)
    {
        if (string.IsNullOrEmpty(text) || charsPerLine <= 0)
            return text;

        StringBuilder sb = new StringBuilder();
        string[] lines = text.Split('\n');
        for (int l = 0; l < lines.Length; l++)
        {
            if (l > 0)
                sb.Append('\n');

            if (!bWordWrap)
            {
                for (int i = 0; i < lines[l].Length; i += charsPerLine)
                {
                    if (i > 0)
                        sb.Append('\n');
                    sb.Append(lines[l].Substring(i, Mathf.Min(charsPerLine, lines[l].Length - i)));
                }
                continue;
            }

            int lineLength = 0;
            foreach (string word in lines[l].Split(' '))
            {
                if (lineLength > 0 && lineLength + 1 + word.Length > charsPerLine)
                {
                    sb.Append('\n');
                    lineLength = 0;
                }
                else if (lineLength > 0)
                {
                    sb.Append(' ');
                    lineLength++;
                }
                sb.Append(word);
                lineLength += word.Length;
            }
        }
        return sb.ToString();
    }
}
