namespace Lordatec.Myanmar
{

    /// <summary>
    /// Unicode/Zawgyi converter used by MMText. It keeps no tables of its own: both directions
    /// hand on to the global PR_CodeConverter, which does the same conversions.
    /// </summary>
    public class Rabbit
    {
        /// <summary>
        /// Unicode Myanmar text to Zawgyi. Null or empty text is returned as it is.
        /// </summary>
        public static string uni2zg(string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            return PR_CodeConverter.ConvertUnicodeToZawgyi(s);
        }

        /// <summary>
        /// Zawgyi Myanmar text to Unicode. Null or empty text is returned as it is.
        /// </summary>
        public static string zg2uni(string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            return PR_CodeConverter.ConvertZawgyiToUnicode(s);
        }
    }
}
