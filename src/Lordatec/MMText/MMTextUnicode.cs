namespace Lordatec.MMText
{

    public partial class MMText
    {
        /// <summary>
        /// Unicode text to the internal XP form: Unicode is first converted to Zawgyi, which the
        /// zawgi/xp tables are written for, and then walked through ZG2XP. Null or empty text is
        /// returned as it is.
        /// </summary>
        public static string Uni2XP(string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            return ZG2XP(Lordatec.Myanmar.Rabbit.uni2zg(s));
        }
    }
}
