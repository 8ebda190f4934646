/*
 * Converts Myanmar-block text into a single form before it is shown. processText first brings the
 * input into the xp form, using Uni2XP for Unicode or ZG2XP for zawgi text. It then optionally
 * runs MyBreak.parser over the result, and finally optionally shifts Myanmar-block characters with
 * ShiftCodes. The zawgi and xp arrays are parallel tables shared by XP2ZG and ZG2XP, so their
 * entries must stay paired by index.
 */
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Lordatec.MMText
{

    public partial class MMText
    {
        public const int TEXT_ZAWGYI = 0;
        public const int TEXT_UNICODE = 1;
        public const int TEXT_XPartial = 2;

        public static bool isTextZawGyiProbably(string s)
        {
            return true;
        }

        private static bool charIsEnter(char c)
        {
            if (c == '\n')
                return true;
            else
                return false;
        }

        private static bool charIsBreak(char c)
        {
            if (c == '\u200B')
                return true;
            if (c == ' ')
                return true;
            if (c == '\t')
                return true;
            return false;
        }


        public static string processText(string original_text, int EncodedText = TEXT_UNICODE, bool SamsungSafe = true, bool SyllabelBreak = true)
        {
            // An EncodedText outside the three constants matches no case, so the text goes on
            // unconverted, the same as TEXT_XPartial.
            switch (EncodedText)
            {
                case MMText.TEXT_UNICODE:
                    original_text = MMText.Uni2XP(original_text);
                    break;
                case MMText.TEXT_ZAWGYI:
                    original_text = MMText.ZG2XP(original_text);
                    break;
                case MMText.TEXT_XPartial:
                    break;
            }

            // Breaking runs before shifting, so MyBreak.parser sees characters still in the
            // Myanmar block rather than their shifted codes.
            if (SyllabelBreak)
            {
                original_text = Lordatec.MMText.MyBreak.parser(original_text);
            }

            if (SamsungSafe)
            {
                original_text = ShiftCodes(original_text);
            }

            return original_text;
        }

        /// <summary>
        /// Builds a copy of the string, one UTF-16 unit at a time, moving units in U+1000–U+109F
        /// into the Private Use Area and copying all others unchanged.
        /// </summary>
        public static string ShiftCodes(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < s.Length; i++)
            {

                if (s[i] >= 0x1000 && s[i] <= 0x109F)
                {
                    // Adding 0xD000 maps U+1000 to U+E000 and U+109F to U+F09F, so the whole block
                    // lands in one contiguous range.
                    sb.Append((char)(s[i] + 0xD000));
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Entry i here corresponds to entry i of xp, so both arrays must keep the same length and
        /// order.
        /// </summary>
        private static string[] zawgi = { "န္႔", "န္႔", "္", "်", "ျ", "ြ", "ွ", "ၚ", "ၥ", "ၦ", "ၧ", "ၨ", "ၩ", "ၪ", "ၫ", "ၬ", "ၭ", "ၮ", "ၯ", "ၰ", "ၱ", "ၲ", "ၳ", "ၴ", "ၵ", "ၶ", "ၷ", "ၸ", "ၹ", "ၺ", "ၻ", "ၼ", "ၽ", "ၾ", "ၿ", "ႀ", "ႁ", "ႂ", "ႃ", "ႄ", "ႅ", "ႆ", "ႇ", "ႈ", "ႉ", "ႊ", "ႋ", "ႌ", "ႍ", "ႎ", "ႏ", "႑", "႒", "႔", "႕", "႖", "႗", "ြၽ", "ွၽ", "႐", "ၫ", "႑" };
        private static string[] xp = { "န့်", "န့်", "်", "ႀ", "ႅ", "ႍ", "႐", "ါၗ", "ၨ", "ၩ", "ၩ", "ၪ", "ၫ", "ၬ", "ၭ", "ၮ", "ၰ", "ဍၲ", "ၳၲၳ", "ၴ", "ၵ", "ၵ", "ၷ", "ၷ", "ၸ", "ၹ", "ၺ", "ၻ", "ၼ", "ၽ", "ၾ", "ၿ", "ႀ", "ႄ", "ႅ", "ႄ", "ႅ", "ႄ", "ႅ", "ႄ", "ႌ", "ႏ", "႑", "႒", "႐႐ဴ", "ႎ", "ၥ", "ၦ", "ၧ", "ဵ", "ၙ", "ဏၱ", "ၘ", "႔", "႕", "ၶ", "ဋၮ", "ႁ", "ႂ", "ရ", "ည", "ဏၱ" };

        public static string XP2ZG(string s)
        {
            // Replacements run in array order over the whole string, so output from an earlier
            // entry can be replaced again by a later one; reordering the entries changes the
            // result.
            for (int i = 0; i < xp.Length; i++)
            {
                s = s.Replace(xp[i], zawgi[i]);
            }
            return s;
        }

        /// <summary>
        /// Hands the text to Rabbit.zg2uni and returns its result unchanged.
        /// </summary>
        public static string ZG2UNI(string s)
        {
			return Lordatec.Myanmar.Rabbit.zg2uni(s);
        }

        public static string ZG2XP(string s)
        {
            // One pass over the text, so that no entry's output is replaced again: at each place the
            // longer entries are tried first, and of equal entries the later one counts.
            return System.Text.RegularExpressions.Regex.Replace(s, string.Join("|", zawgi.OrderByDescending(z => z.Length)), m => xp[System.Array.LastIndexOf(zawgi, m.Value)]);
        }

        private static bool isContain(char[] array, char c)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == c)
                    return true;
            }
            return false;
        }
    }
}
