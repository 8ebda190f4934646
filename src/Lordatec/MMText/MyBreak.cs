namespace Lordatec.MMText
{

    /// <summary>
    /// Syllable breaking for MMText.processText. It reads text in the internal XP form, which keeps
    /// Zawgyi's visual order: the vowel sign E (U+1031) and the ya-yit (U+1084, U+1085) of a
    /// syllable come before its consonant, and asat is U+103A.
    /// </summary>
    public class MyBreak
    {
        /// <summary>
        /// Puts a zero-width space (U+200B, a break for MMText.charIsBreak) between two Myanmar
        /// syllables that touch. No break goes before a consonant killed by asat, before a
        /// consonant that carries a kinzi or a stacked consonant (they join it to the syllable
        /// before), or between the digits of a number. Text outside the Myanmar block
        /// U+1000-U+109F is copied unchanged and gets no break next to it, so calling this again on
        /// its own output changes nothing. Null or empty text is returned as it is.
        /// </summary>
        public static string parser(string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int i = 0;
            while (i < s.Length)
            {
                if (s[i] < (char)0x1000 || s[i] > (char)0x109F)
                {
                    sb.Append(s[i]);
                    i++;
                    continue;
                }

                // One syllable: the signs written before the consonant, the consonant, its marks.
                int start = i;
                while (i < s.Length && isPrefix(s[i]))
                    i++;
                bool hasPrefix = i > start;
                bool bound = false;

                if (i < s.Length && isBase(s[i]))
                {
                    char b = s[i];
                    i++;
                    if (b == (char)0x1058)
                        bound = true;
                    if (b >= (char)0x1040 && b <= (char)0x1049 && start > 0 && s[start - 1] >= (char)0x1040 && s[start - 1] <= (char)0x1049)
                        bound = true;
                    int j = i;
                    while (j < s.Length && (s[j] == (char)0x1037 || s[j] == (char)0x1094 || s[j] == (char)0x1095))
                        j++;
                    if (!hasPrefix && j < s.Length && s[j] == (char)0x103A)
                        bound = true;
                }
                else if (!hasPrefix)
                {
                    // Marks with no consonant of their own stay with what comes before them.
                    bound = true;
                }

                while (i < s.Length && s[i] >= (char)0x1000 && s[i] <= (char)0x109F && !isPrefix(s[i]) && !isBase(s[i]))
                {
                    if (isJoining(s[i]))
                        bound = true;
                    i++;
                }

                if (!bound && start > 0 && s[start - 1] >= (char)0x1000 && s[start - 1] <= (char)0x109F)
                    sb.Append('\u200B');
                sb.Append(s, start, i - start);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Vowel sign E and the XP ya-yit forms, which stand before their consonant.
        /// </summary>
        private static bool isPrefix(char c)
        {
            return c == (char)0x1031 || c == (char)0x1084 || c == (char)0x1085;
        }

        /// <summary>
        /// Characters that start a syllable: consonants and independent vowels, great sa, digits,
        /// the symbols U+104C-U+104F, and the XP forms of great sa (U+108F), the short na (U+1059),
        /// the short nya letters (U+106C, U+106D) and the ttha ligature (U+1058).
        /// </summary>
        private static bool isBase(char c)
        {
            return (c >= (char)0x1000 && c <= (char)0x102A) || c == (char)0x103F
                || (c >= (char)0x1040 && c <= (char)0x1049) || (c >= (char)0x104C && c <= (char)0x104F)
                || c == (char)0x1058 || c == (char)0x1059 || c == (char)0x106C || c == (char)0x106D || c == (char)0x108F;
        }

        /// <summary>
        /// XP kinzi (U+1064-U+1067) and stacked consonants, which join their syllable to the one
        /// before.
        /// </summary>
        private static bool isJoining(char c)
        {
            return (c >= (char)0x1060 && c <= (char)0x106B) || (c >= (char)0x106E && c <= (char)0x107F) || c == (char)0x108C;
        }
    }
}
