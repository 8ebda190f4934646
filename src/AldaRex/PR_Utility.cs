/*
 * Reads typed fields out of decoded replies through two matching sets of readers, one over any
 * IDictionary and one over JObject. Both look up the raw value, unwrapping a JValue to its plain
 * value. Both then pass it through the same converters, ToText, ToNumber, ToBool and ToDate, so a
 * field reads the same whichever decoder produced it. Null data or a missing key hands the
 * converter null, which yields the default rather than an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    /// <summary>
    /// Readers of the fields of server replies, decoded as Hashtable (MiniJSON), Dictionary (Facebook) or JObject (Newtonsoft).
    /// A missing or unreadable field gives "", 0, false, an empty table or DateTime.MinValue.
    /// </summary>
    public class PR_Utility
    {
        #region Hashtable and Dictionary

        public static string ParseString(IDictionary data, string key, bool bAllowNull = false)
        {
            // bAllowNull changes only a missing or null value: with true it stays null, otherwise
            // it becomes "".
            object value = (data != null && data.Contains(key)) ? data[key] : null;
            return value == null && bAllowNull ? null : ToText(value);
        }

        public static Hashtable ParseHashtable(IDictionary data, string key)
        {
            object value = (data != null && data.Contains(key)) ? data[key] : null;
            // A Hashtable is returned as is, so changing it changes the source; other dictionaries
            // are copied into a new Hashtable.
            if (value is Hashtable)
                return (Hashtable)value;
            if (value is IDictionary)
                return new Hashtable((IDictionary)value);
            return new Hashtable();
        }

        public static ArrayList ParseArrayList(IDictionary data, string key)
        {
            object value = (data != null && data.Contains(key)) ? data[key] : null;
            if (value is ArrayList)
                return (ArrayList)value;
            if (value is IList)
                return new ArrayList((IList)value);
            return new ArrayList();
        }

        public static int ParseInt(IDictionary data, string key)
        {
            // The cast truncates toward zero, so 3.9 gives 3 and -3.9 gives -3.
            return (int)ParseDouble(data, key);
        }

        public static float ParseFloat(IDictionary data, string key)
        {
            return (float)ParseDouble(data, key);
        }

        public static double ParseDouble(IDictionary data, string key)
        {
            return ToNumber((data != null && data.Contains(key)) ? data[key] : null);
        }

        public static bool ParseBool(IDictionary data, string key)
        {
            return ToBool((data != null && data.Contains(key)) ? data[key] : null);
        }

        public static DateTime ParseDate(IDictionary data, string key)
        {
            return ToDate((data != null && data.Contains(key)) ? data[key] : null);
        }

        #endregion

        #region JObject

        static object Value(JObject data, string key)
        {
            // A missing key and a JSON null both end up as null, the first from the indexer and
            // the second through JValue.Value.
            JToken token = data == null ? null : data[key];
            if (token is JValue)
                return ((JValue)token).Value;
            // Objects and arrays come back as tokens, and ParseHashtable and ParseArray then test
            // their type.
            return token;
        }

        public static string ParseString(JObject data, string key, bool bAllowNull = false)
        {
            object value = Value(data, key);
            return value == null && bAllowNull ? null : ToText(value);
        }

        public static JObject ParseHashtable(JObject data, string key)
        {
            // A field of another type, such as a string, also gives a new empty JObject.
            return Value(data, key) as JObject ?? new JObject();
        }

        public static JArray ParseArray(JObject data, string key, int reserved = 0)
        {
            return Value(data, key) as JArray ?? new JArray();
        }

        public static int ParseInt(JObject data, string key)
        {
            return (int)ParseDouble(data, key);
        }

        public static float ParseFloat(JObject data, string key)
        {
            return (float)ParseDouble(data, key);
        }

        public static double ParseDouble(JObject data, string key)
        {
            return ToNumber(Value(data, key));
        }

        public static bool ParseBool(JObject data, string key)
        {
            return ToBool(Value(data, key));
        }

        public static DateTime ParseDate(JObject data, string key)
        {
            return ToDate(Value(data, key));
        }

        /// <summary>
        /// Adds a converted form of the field sourceKey (e.g. the Zawgyi text of "mm") under key.
        /// </summary>
        public static void SetString(ref JObject data, string sourceKey, string key, string value)
        {
            // A null object is replaced by a new one, which the caller receives through ref; value
            // is then stored under key.
            if (data == null)
                data = new JObject();
            data[key] = value;
        }

        #endregion

        #region Values

        static string ToText(object value)
        {
            if (value == null)
                return "";
            if (value is DateTime)
                return ((DateTime)value).ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);
            if (value is JToken)
                return ((JToken)value).ToString(Formatting.None);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        static double ToNumber(object value)
        {
            double number = 0;
            // Text is parsed with the invariant culture, so "1.5" reads 1.5 while "1,5" or "abc"
            // fails and leaves 0.
            if (value is string)
                double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            else if (value is IConvertible && !(value is DateTime))
                number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return number;
        }

        static bool ToBool(object value)
        {
            if (value is bool)
                return (bool)value;
            // Only "1" and "true" in any case count as true. Other text, including "2" or "yes",
            // is false because strings never reach ToNumber.
            if (value is string)
                return (string)value == "1" || string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase);
            // Any non-zero number is true; null converts to 0 and so gives false.
            return ToNumber(value) != 0;
        }

        static DateTime ToDate(object value)
        {
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                // A DateTime with Unspecified kind is taken as already UTC instead of being
                // shifted from local time.
                return date.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(date, DateTimeKind.Utc) : date.ToUniversalTime();
            }
            if (value is DateTimeOffset)
                return ((DateTimeOffset)value).UtcDateTime;
            // Numbers, tokens and other types are not strings, so the as cast gives null and the
            // result is DateTime.MinValue.
            return ParseDateFromString(value as string);
        }

        /// <summary>
        /// An ISO-8601 date (UTC unless it names its zone); DateTime.MinValue when there is none.
        /// </summary>
        public static DateTime ParseDateFromString(string strDate)
        {
            DateTime date;
            // AssumeUniversal treats text without a zone as UTC, and AdjustToUniversal returns
            // UTC. Text carrying +02:00 therefore comes back two hours earlier.
            if (!string.IsNullOrEmpty(strDate) && DateTime.TryParse(strDate, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out date))
                return date;
            return DateTime.MinValue;
        }

        /// <summary>
        /// The text as the text components show it. Titles and descriptions arrive ready
        /// (PR_Resource.SetData processes Myanmar text), so only a missing text is replaced.
        /// </summary>
        public static string EncodeString(string strOrig)
        {
            // A null text becomes "".
            return strOrig ?? "";
        }

        #endregion
    }
}
