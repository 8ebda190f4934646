/*
 * Converts Burmese text among Unicode, Zawgyi and a single-byte keyboard font encoding, and
 * guesses whether a string is Unicode or Zawgyi. The two Unicode/Zawgyi converters are long fixed
 * chains of Regex.Replace calls, and each step reads the output of the one before it, so the order
 * of the steps is part of the mapping. The keyboard-font converters work one character at a time
 * through switch tables and pass unknown characters through unchanged. DetectEncoding splits the
 * static pattern strings on '|' and tests each piece on its own. No method keeps state between
 * calls.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Holds no instance state. Only KeycodeToChar needs an instance; every other method is called on
/// the type.
/// </summary>
public class PR_CodeConverter
{

    /// <summary>
    /// Result of DetectEncoding. None is returned when no Unicode or Zawgyi piece matches, which
    /// includes empty input and text with no Myanmar codes at all.
    /// </summary>
    public enum MyanmarFontType
    {
        Unicode,
        Zawgyi,
        None
    }
    
    /// <summary>
    /// Two '|'-separated alternatives, a run of consonants and a small range of independent vowels.
    /// DetectEncoding splits them apart instead of using them as one regex.
    /// </summary>
    private static string IS_MYANMAR_RANGE = "[\u1000-\u1021]+|[\u1025-\u1027]"; //for Zg & Uni
    private static string IS_UNICODE_MY = @"[\u1003\u1004\u1005\u1006\u1007\u1008\u1009\u100a\u1010\u100b\u100c\u100d\u100e\u100f\u1012\u1013\u1014\u1018\u101b\u101d\u101f\u1020\u1021]\u103A|\u103B[\u1000-\u1021]\u102B|\u103B[\u102B-\u1038]|\u103E|\u103F|\u1031[^\u1000-\u1021\u103B\u106A\u106B\u107E-\u1084\u108F\u1090]|\u1031$|\u100B\u1039|\u1031[\u1000-\u1021]\u1032|\u1025\u102F|\u103C\u103D";
    private static string IS_ZAWGYI = @"[\u1050-\u109F]| [\u103B\u107E-\u1084]| \u1031|^\u1031|^\u103B|\u1038\u103B|\u1038\u1031|\u1033|\u1034|[\u102D\u102E\u1032]\u103B|\u1039[^\u1000-\u1021]|\u1039$|\u108C";

    /// <summary>
    /// Casts the int straight to a char, keeping only the low 16 bits in the default unchecked
    /// context (0x11000 gives U+1000), and returns it as a one-character string.
    /// </summary>
    public string KeycodeToChar(int keyCode)
    {
        return "" + (char)keyCode;
    }
    public static string ConvertUnicodeToZawgyi(string strUnicode)
    {
        strUnicode = Regex.Replace(strUnicode, @"\u104e\u1004\u103a\u1038", "\u104E");
        strUnicode = Regex.Replace(strUnicode, @"\u102B\u103A", '\u105A' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u102D\u1036", '\u108E' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u103F", '\u1086' + "");

        strUnicode = Regex.Replace(strUnicode, @"(?<=\u102f)\u1037", '\u1094' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u102f\u1036)\u1037", '\u1094' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1030)\u1037", '\u1094' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1030\u1036)\u1037", '\u1094' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1014)\u1037", '\u1094' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1014[\u103a\u1032])\u1037", '\u1094' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u103b)\u1037", '\u1095' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u103b[\u1032\u1036])\u1037", '\u1095' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u103d)\u1037", '\u1095' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u103d[\u1032])\u1037", '\u1095' + "");

        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c\u103d])\u102f", '\u1033' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c\u103d][\u102d\u1036])\u102f", '\u1033' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=(\u1039[\u1000-\u1021]))\u102f", '\u1033' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=(\u1039[\u1000-\u1021])[\u102d\u1036])\u102f", '\u1033' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u100a\u100c\u1020\u1025\u1029])\u102f", '\u1033' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u100a\u100c\u1020\u1025\u1029][\u102d\u1036])\u102f", '\u1033' + "");

        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c][\u103d])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c][\u103e])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c][\u102d\u1036])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c][\u103d][\u103e])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c][\u103d][\u102d\u1036])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c][\u103e][\u102d\u1036])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103b\u103c][\u103d][\u103e][\u102d\u1036])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=(\u1039[\u1000-\u1021]))\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=(\u1039[\u1000-\u1021])[\u102d\u1036])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u100a\u100c\u1020\u1025\u1029])\u1030", '\u1034' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u100a\u100c\u1020\u1025\u1029][\u102d\u1036])\u1030", '\u1034' + "");

        strUnicode = Regex.Replace(strUnicode, @"(?<=\u103c)\u103e", '\u1087' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u1009(?=[\u103a])", '\u1025' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1009(?=\u1039[\u1000-\u1021])", '\u106A' + "");

        strUnicode = Regex.Replace(strUnicode, @"([\u1000-\u1021\u1029])((?:\u1039[\u1000-\u1021])?)((?:[\u103b-\u103e\u1087]*)?)\u1031", "\u1031$1$2$3");
        strUnicode = Regex.Replace(strUnicode, @"([\u1000-\u1021\u1029])((?:\u1039[\u1000-\u1021\u1000-\u1021])?)(\u103c)", "$3$1$2");

        //Kinzi
        strUnicode = Regex.Replace(strUnicode, @"\u1004\u103a\u1039", '\u1064' + "");

        strUnicode = Regex.Replace(strUnicode, @"(\u1064)((?:\u1031)?)((?:\u103c)?)([\u1000-\u1021])\u102d", "$2$3$4\u108B");
        strUnicode = Regex.Replace(strUnicode, @"(\u1064)((?:\u1031)?)((?:\u103c)?)([\u1000-\u1021])\u102e", "$2$3$4\u108C");
        strUnicode = Regex.Replace(strUnicode, @"(\u1064)((?:\u1031)?)((?:\u103c)?)([\u1000-\u1021])\u1036", "$2$3$4\u108D");
        strUnicode = Regex.Replace(strUnicode, @"(\u1064)((?:\u1031)?)((?:\u103c)?)([\u1000-\u1021])", "$2$3$4\u1064");

        strUnicode = Regex.Replace(strUnicode, @"\u100a(?=[\u1039\u102f\u1030])", '\u106B' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u100a", '\u100a' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u101b(?=[\u102f\u1030])", '\u1090' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u101b", '\u101b' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u1014(?=[\u1039\u103d\u103e\u102f\u1030])", '\u108F' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1014", '\u1014' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1000", '\u1060' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1001", '\u1061' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1002", '\u1062' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1003", '\u1063' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1005", '\u1065' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1006", '\u1066' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u1001\u1002\u1004\u1005\u1007\u1012\u1013\u108f\u1015\u1016\u1017\u1019\u101d])\u1066", '\u1067' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1007", '\u1068' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1008", '\u1069' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u100f", '\u1070' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1010", '\u1071' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u1001\u1002\u1004\u1005\u1007\u1012\u1013\u108f\u1015\u1016\u1017\u1019\u101d])\u1071", '\u1072' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1011", '\u1073' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u1001\u1002\u1004\u1005\u1007\u1012\u1013\u108f\u1015\u1016\u1017\u1019\u101d])\u1073", '\u1074' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1012", '\u1075' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1013", '\u1076' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1014", '\u1077' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1015", '\u1078' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1016", '\u1079' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1017", '\u107a' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1018", '\u107b' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u1019", '\u107c' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1039\u101c", '\u1085' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u100f\u1039\u100d", '\u1091' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u100b\u1039\u100c", '\u1092' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u1039\u100c", '\u106d' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u100b\u1039\u100b", '\u1097' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u1039\u100b", '\u106c' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u100e\u1039\u100d", '\u106f' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u100d\u1039\u100d", '\u106e' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u1009(?=\u103a)", '\u1025' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1025(?=[\u1039\u102f\u1030])", '\u106A' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u1025", '\u1025' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u103a", '\u1039' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u103b\u103d\u103e", "\u107D\u108A");
        strUnicode = Regex.Replace(strUnicode, @"\u103d\u103e", '\u108A' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u103b", '\u103a' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u103c", '\u103b' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u103d", '\u103c' + "");
        strUnicode = Regex.Replace(strUnicode, @"\u103e", '\u103d' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u103a(?=[\u103c\u103d\u108a])", '\u107d' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u100a(?:[\u102d\u102e\u1036\u108b\u108c\u108d\u108e]))\u103d", '\u1087' + "");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u100a)\u103d", '\u1087' + "");

        strUnicode = Regex.Replace(strUnicode, @"\u103b(?=[\u1000\u1003\u1006\u100f\u1010\u1011\u1018\u101a\u101c\u101e\u101f\u1021])", '\u107e' + "");

        //Ya Pin with upper vowels and Wa Hswe
        strUnicode = Regex.Replace(strUnicode, @"\u107e([\u1000-\u1021\u108f])(?=[\u102d\u102e\u1036\u108b\u108c\u108d\u108e])", '\u1080' + "$1");
        strUnicode = Regex.Replace(strUnicode, @"\u107e([\u1000-\u1021\u108f])(?=[\u103c\u108a])", '\u1082' + "$1");
        strUnicode = Regex.Replace(strUnicode, @"\u103b([\u1000-\u1021\u108f])(?=[\u102d\u102e\u1036\u108b\u108c\u108d\u108e])", '\u107f' + "$1");
        strUnicode = Regex.Replace(strUnicode, @"\u103b([\u1000-\u1021\u108f])(?=[\u103c\u108a])", '\u1081' + "$1");

        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1014)\u1037", "႔");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1014[\u103a\u1032])\u1037", "႔");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1033)\u1094", "႕");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1033[\u1036])\u1094", "႕");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1034)\u1094", "႕");
        strUnicode = Regex.Replace(strUnicode, @"(?<=\u1034[\u1036])\u1094", "႕");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103c\u103d\u108a])\u1037", "႕");
        strUnicode = Regex.Replace(strUnicode, @"(?<=[\u103c\u103d\u108a][\u1032])\u1037", "႕");

        return strUnicode;
    }
    /// <summary>
    /// Reverses the mapping. Zawgyi variant codes are first merged back to their base Unicode
    /// codes, and then characters stored in visual order are moved into Unicode logical order. A
    /// null argument makes the first Regex.Replace throw ArgumentNullException.
    /// </summary>
    public static string ConvertZawgyiToUnicode(string strZawgyi)
    {
        strZawgyi = Regex.Replace(strZawgyi, @"\u106A", '\u1009' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1025(?=[\u1039\u102c])", '\u1009' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1025\u102e", '\u1026' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u106B", '\u100A' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1090", '\u101B' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1040", '\u1040' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u108F", '\u1014' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1012", '\u1012' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1013", '\u1013' + "");

        strZawgyi = Regex.Replace(strZawgyi, @"[\u103D\u1087]", '\u103E' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u103C", '\u103D' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"[\u103B\u107E\u107F\u1080\u1081\u1082\u1083\u1084]", '\u103C' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"[\u103A\u107D]", '\u103B' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u103D\u103B", "\u103B\u103D");
        strZawgyi = Regex.Replace(strZawgyi, @"\u108A", "\u103D\u103E");
        strZawgyi = Regex.Replace(strZawgyi, @"\u103D\u103D", "\u103D\u103D");

        //Kinzi
        strZawgyi = Regex.Replace(strZawgyi, @"((?:\u1031)?)((?:\u103c)?)([\u1000-\u1021]\u103b?)\u1064", "\u1064$1$2$3");
        strZawgyi = Regex.Replace(strZawgyi, @"((?:\u1031)?)((?:\u103c)?)([\u1000-\u1021]\u103b?)\u108b", "\u1064$1$2$3\u102D");
        strZawgyi = Regex.Replace(strZawgyi, @"((?:\u1031)?)((?:\u103c)?)([\u1000-\u1021]\u103b?)\u108c", "\u1064$1$2$3\u102E");
        strZawgyi = Regex.Replace(strZawgyi, @"((?:\u1031)?)((?:\u103c)?)([\u1000-\u1021]\u103b?)\u108d", "\u1064$1$2$3\u1036");
        strZawgyi = Regex.Replace(strZawgyi, @"\u105a", "\u102b\u103a");
        strZawgyi = Regex.Replace(strZawgyi, @"\u108e", "\u102d\u1036");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1033", '\u102f' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1034", '\u1030' + "");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1088", "\u103E\u102f");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1089", "\u103E\u1030");
        //Asat
        strZawgyi = Regex.Replace(strZawgyi, @"\u1039", '\u103A' + "");
        //Aukmyit
        strZawgyi = Regex.Replace(strZawgyi, @"[\u1094\u1095]", '\u1037' + "");

        strZawgyi = Regex.Replace(strZawgyi, @"([\u1000-\u1021])([\u102C\u102D\u102E\u1032\u1036]){1,2}([\u1060\u1061\u1062\u1063\u1065\u1066\u1067\u1068\u1069\u1070\u1071\u1072\u1073\u1074\u1075\u1076\u1077\u1078\u1079\u107A\u107B\u107C\u1085])", "$1" + "$3" + "$2");

        strZawgyi = Regex.Replace(strZawgyi, @"\u1064", "\u1004\u103A\u1039");
        strZawgyi = Regex.Replace(strZawgyi, @"\u104e", "\u104E\u1004\u103A\u1038");

        strZawgyi = Regex.Replace(strZawgyi, @"\u1086", '\u103F' + "");

        //Stacked consonants
        strZawgyi = Regex.Replace(strZawgyi, @"\u1060", "\u1039\u1000");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1061", "\u1039\u1001");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1062", "\u1039\u1002");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1063", "\u1039\u1003");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1065", "\u1039\u1005");
        strZawgyi = Regex.Replace(strZawgyi, @"[\u1066\u1067]", "\u1039\u1006");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1068", "\u1039\u1007");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1069", "\u1039\u1008");
        strZawgyi = Regex.Replace(strZawgyi, @"\u106c", "\u1039\u100b");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1070", "\u1039\u100f");
        strZawgyi = Regex.Replace(strZawgyi, @"[\u1071\u1072]", "\u1039\u1010");
        strZawgyi = Regex.Replace(strZawgyi, @"[\u1073\u1074]", "\u1039\u1011");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1075", "\u1039\u1012");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1076", "\u1039\u1013");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1077", "\u1039\u1014");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1078", "\u1039\u1015");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1079", "\u1039\u1016");
        strZawgyi = Regex.Replace(strZawgyi, @"\u107a", "\u1039\u1017");
        strZawgyi = Regex.Replace(strZawgyi, @"\u107b", "\u1039\u1018");
        strZawgyi = Regex.Replace(strZawgyi, @"\u107c", "\u1039\u1019");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1085", "\u1039\u101c");
        strZawgyi = Regex.Replace(strZawgyi, @"\u106d", "\u1039\u100c");

        // Codes that stand for whole three-code clusters are expanded back in full.
        strZawgyi = Regex.Replace(strZawgyi, @"\u1091", "\u100f\u1039\u100d");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1092", "\u100b\u1039\u100c");
        strZawgyi = Regex.Replace(strZawgyi, @"\u1097", "\u100b\u1039\u100b");
        strZawgyi = Regex.Replace(strZawgyi, @"\u106f", "\u100e\u1039\u100d");
        strZawgyi = Regex.Replace(strZawgyi, @"\u106e", "\u100d\u1039\u100d");

        strZawgyi = Regex.Replace(strZawgyi, @"(\u103c)([\u1000-\u1021])((?:\u1039[\u1000-\u1021])?)", ("$2" + "$3" + "$1"));

        strZawgyi = Regex.Replace(strZawgyi, @"(\u103d)(\u103d)([\u103b\u103c])", ("$3" + "$2" + "$1"));
        strZawgyi = Regex.Replace(strZawgyi, @"([\u103d\u103e])([\u103b\u103c])", ("$2" + "$1"));
        strZawgyi = Regex.Replace(strZawgyi, @"(\u103d)([\u103b\u103c])", ("$2" + "$1"));
        strZawgyi = Regex.Replace(strZawgyi, @"(?<=([\u1000-\u101c\u101e-\u102a\u102c\u102e-\u103d\u104c-\u109f]))(\u1040)(?=\s)?", ('\u101D' + ""));
        strZawgyi = Regex.Replace(strZawgyi, @"(?<=(\u101d))(\u1040)(?=\s)?", ('\u101D' + ""));
        strZawgyi = Regex.Replace(strZawgyi, @"(?<=([\u1000-\u101c\u101e-\u102a\u102c\u102e-\u103d\u104c-\u109f\s]))(\u1047)", ('\u101B' + ""));
        strZawgyi = Regex.Replace(strZawgyi, @"(\u1047)(?=[\u1000-\u101c\u101e-\u102a\u102c\u102e-\u103d\u104c-\u109f\s])", ('\u101B' + ""));

        strZawgyi = Regex.Replace(strZawgyi, @"((?:\u1031)?)([\u1000-\u1021])((?:\u1039[\u1000-\u1021])?)((?:[\u102d\u102e\u1032])?)([\u1036\u1037\u1038]{0,2})([\u103b-\u103e]{0,3})((?:[\u102f\u1030])?)([\u1036\u1037\u1038]{0,2})((?:[\u102d\u102e\u1032])?)", "$2" + "$3" + "$6" + "$1" + "$4" + "$9" + "$7" + "$5" + "$8");

        strZawgyi = Regex.Replace(strZawgyi, @"\u1036\u102f", "\u102f\u1036");

        strZawgyi = Regex.Replace(strZawgyi, @"(\u103a)(\u1037)", ("$2" + "$1"));

        return strZawgyi;
    }

    /// <summary>
    /// Maps each Zawgyi character to one code of the keyboard font through a fixed table.
    /// Characters with no entry, such as spaces, Latin letters or codes outside the table, are
    /// copied unchanged, so the output always has as many characters as the input. An empty string
    /// returns an empty string; null throws when Length is read.
    /// </summary>
    public static string ConvertZawgyiToWinMyanmar(string strZawgyi)
    {
        // Built by appending one character per loop pass; each += creates a new string.
        string strWinMyanmar = "";

        for (int i = 0; i <= strZawgyi.Length - 1; i++)
        {
            //current unicode value
            int tempUcodeVal = strZawgyi[i];
            int tempWinVal = -1;

            switch (tempUcodeVal)
            {
                case 0x1000:
                    tempWinVal = 0x75;
                    break;
                case 0x1001:
                    tempWinVal = 0x63;
                    break;
                case 0x1002:
                    tempWinVal = 0x2a;
                    break;
                case 0x1003:
                    tempWinVal = 0x43;
                    break;
                case 0x1004:
                    tempWinVal = 0x69;
                    break;
                case 0x1005:
                    tempWinVal = 0x70;
                    break;
                case 0x1006:
                    tempWinVal = 0x71;
                    break;
                case 0x1007:
                    tempWinVal = 0x5a;
                    break;
                case 0x1008:
                    tempWinVal = 0xf5;
                    break;
                case 0x1009:
                    tempWinVal = 0xda;
                    break;
                case 0x100a:
                    tempWinVal = 0x6e;
                    break;
                case 0x100b:
                    tempWinVal = 0x23;
                    break;
                case 0x100c:
                    tempWinVal = 0x58;
                    break;
                case 0x100d:
                    tempWinVal = 0x21;
                    break;
                case 0x100e:
                    tempWinVal = 0xa1;
                    break;
                case 0x100f:
                    tempWinVal = 0x50;
                    break;
                case 0x1010:
                    tempWinVal = 0x77;
                    break;
                case 0x1011:
                    tempWinVal = 0x78;
                    break;
                case 0x1012:
                    tempWinVal = 0x27;
                    break;
                case 0x1013:
                    tempWinVal = 0x22;
                    break;
                case 0x1014:
                    tempWinVal = 0x65;
                    break;
                case 0x1015:
                    tempWinVal = 0x79;
                    break;
                case 0x1016:
                    tempWinVal = 0x7a;
                    break;
                case 0x1017:
                    tempWinVal = 0x41;
                    break;
                case 0x1018:
                    tempWinVal = 0x62;
                    break;
                case 0x1019:
                    tempWinVal = 0x72;
                    break;
                case 0x101a:
                    tempWinVal = 0x2c;
                    break;
                case 0x101b:
                    tempWinVal = 0x26;
                    break;
                case 0x101c:
                    tempWinVal = 0x76;
                    break;
                case 0x101d:
                case 0x1040:
                    tempWinVal = 0x30;
                    break;
                case 0x101e:
                    tempWinVal = 0x6f;
                    break;
                case 0x101f:
                    tempWinVal = 0x5b;
                    break;
                case 0x1020:
                    tempWinVal = 0x56;
                    break;
                case 0x1021:
                    tempWinVal = 0x74;
                    break;
                case 0x1023:
                    tempWinVal = 0xa3;
                    break;
                case 0x1024:
                    tempWinVal = 0xfe;
                    break;
                case 0x1025:
                    tempWinVal = 0x4f;
                    break;
                case 0x1026:
                    tempWinVal = 0xe8;
                    break;
                case 0x1029:
                    tempWinVal = 0xeb;
                    break;
                case 0x102a:
                    tempWinVal = 0xec;
                    break;
                case 0x102b:
                    tempWinVal = 0x67;
                    break;
                case 0x102c:
                    tempWinVal = 0x6d;
                    break;
                case 0x102d:
                    tempWinVal = 0x64;
                    break;
                case 0x102e:
                    tempWinVal = 0x44;
                    break;
                case 0x102f:
                    tempWinVal = 0x6b;
                    break;
                case 0x1030:
                    tempWinVal = 0x6c;
                    break;
                case 0x1031:
                    tempWinVal = 0x61;
                    break;
                case 0x1032:
                    tempWinVal = 0x4a;
                    break;
                case 0x1033:
                    tempWinVal = 0x4b;
                    break;
                case 0x1034:
                    tempWinVal = 0x4c;
                    break;
                case 0x1036:
                    tempWinVal = 0x48;
                    break;
                case 0x1037:
                    tempWinVal = 0x68;
                    break;
                case 0x1038:
                    tempWinVal = 0x3b;
                    break;
                case 0x1039:
                    tempWinVal = 0x66;
                    break;
                case 0x103a:
                    tempWinVal = 0x73;
                    break;
                case 0x103b:
                    tempWinVal = 0x6a;
                    break;
                case 0x103c:
                    tempWinVal = 0x47;
                    break;
                case 0x103d:
                    tempWinVal = 0x53;
                    break;
                case 0x1041:
                    tempWinVal = 0x31;
                    break;
                case 0x1042:
                    tempWinVal = 0x32;
                    break;
                case 0x1043:
                    tempWinVal = 0x33;
                    break;
                case 0x1044:
                    tempWinVal = 0x34;
                    break;
                case 0x1045:
                    tempWinVal = 0x35;
                    break;
                case 0x1046:
                    tempWinVal = 0x36;
                    break;
                case 0x1047:
                    tempWinVal = 0x37;
                    break;
                case 0x1048:
                    tempWinVal = 0x38;
                    break;
                case 0x1049:
                    tempWinVal = 0x39;
                    break;
                case 0x104a:
                    tempWinVal = 0x3f;
                    break;
                case 0x104b:
                    tempWinVal = 0x2f;
                    break;
                case 0x104c:
                    tempWinVal = 0xfc;
                    break;
                case 0x104d:
                    tempWinVal = 0xed;
                    break;
                case 0x104e:
                    tempWinVal = 0xa4;
                    break;
                case 0x104f:
                    tempWinVal = 0x5c;
                    break;
                case 0x105a:
                    tempWinVal = 0x3a;
                    break;
                case 0x1060:
                    tempWinVal = 0xfa;
                    break;
                case 0x1061:
                    tempWinVal = 0xa9;
                    break;
                case 0x1062:
                    tempWinVal = 0xbe;
                    break;
                case 0x1063:
                    tempWinVal = 0xa2;
                    break;
                case 0x1064:
                    tempWinVal = 0x46;
                    break;
                case 0x1065:
                    tempWinVal = 0xf6;
                    break;
                case 0x1066:
                    tempWinVal = 0xe4;
                    break;
                case 0x1067:
                    tempWinVal = 0xf9;
                    break;
                case 0x1068:
                    tempWinVal = 0xc6;
                    break;
                case 0x1069:
                    tempWinVal = 0xd1;
                    break;
                case 0x106a:
                    tempWinVal = 0xfb;
                    break;
                case 0x106b:
                    tempWinVal = 0xf1;
                    break;
                case 0x106c:
                    tempWinVal = 0xb3;
                    break;
                case 0x106d:
                    tempWinVal = 0xb2;
                    break;
                case 0x106e:
                    tempWinVal = 0xd7;
                    break;
                case 0x106f:
                    tempWinVal = 0xb9;
                    break;
                case 0x1070:
                    tempWinVal = 0xd6;
                    break;
                case 0x1071:
                    tempWinVal = 0xe5;
                    break;
                case 0x1072:
                    tempWinVal = 0xc5;
                    break;
                case 0x1073:
                    tempWinVal = 0xac;
                    break;
                case 0x1074:
                    tempWinVal = 0xa6;
                    break;
                case 0x1075:
                    tempWinVal = 0xb4;
                    break;
                case 0x1076:
                    tempWinVal = 0xa8;
                    break;
                case 0x1077:
                    tempWinVal = 0xe9;
                    break;
                case 0x1078:
                    tempWinVal = 0xdc;
                    break;
                case 0x1079:
                    tempWinVal = 0xe6;
                    break;
                case 0x107a:
                    tempWinVal = 0xc1;
                    break;
                case 0x107b:
                    tempWinVal = 0xc7;
                    break;
                case 0x107c:
                    tempWinVal = 0xae;
                    break;
                case 0x107d:
                    tempWinVal = 0xdf;
                    break;
                case 0x107e:
                    tempWinVal = 0x4d;
                    break;
                case 0x107f:
                    tempWinVal = 0x4e;
                    break;
                case 0x1080:
                    tempWinVal = 0x42;
                    break;
                case 0x1081:
                    tempWinVal = 0x60;
                    break;
                case 0x1082:
                    tempWinVal = 0x7e;
                    break;
                case 0x1083:
                    tempWinVal = 0xee;
                    break;
                case 0x1084:
                    tempWinVal = 0xef;
                    break;
                case 0x1085:
                    tempWinVal = 0xf4;
                    break;
                case 0x1086:
                    tempWinVal = 0xf3;
                    break;
                case 0x1087:
                    tempWinVal = 0xa7;
                    break;
                case 0x1088:
                    tempWinVal = 0x49;
                    break;
                case 0x1089:
                    tempWinVal = 0xaa;
                    break;
                case 0x108a:
                    tempWinVal = 0x54;
                    break;
                case 0x108b:
                    tempWinVal = 0xd8;
                    break;
                case 0x108c:
                    tempWinVal = 0xd0;
                    break;
                case 0x108d:
                    tempWinVal = 0xf8;
                    break;
                case 0x108e:
                    tempWinVal = 0xf0;
                    break;
                case 0x108f:
                    tempWinVal = 0x45;
                    break;
                case 0x1090:
                    tempWinVal = 0xbd;
                    break;
                case 0x1091:
                    tempWinVal = 0x40;
                    break;
                case 0x1092:
                    tempWinVal = 0x7c;
                    break;
                case 0x1027:
                    tempWinVal = 0x7b;
                    break;
                case 0x1093:
                    tempWinVal = 0x7b;
                    break;
                case 0x1094:
                    tempWinVal = 0x59;
                    break;
                case 0x1095:
                    tempWinVal = 0x55;
                    break;
                case 0x1096:
                    tempWinVal = 0xc9;
                    break;
                case 0x1097:
                    tempWinVal = 0xa5;
                    break;
                // Every character without a case is written out as it is.
                default:
                    tempWinVal = tempUcodeVal;
                    break;
            }
            if (tempWinVal == -1)
            {
                Debug.Log("Couldn't match the code " + tempUcodeVal);
            }

            strWinMyanmar += "" + (char)tempWinVal;
        }

        return strWinMyanmar;
    }

    /// <summary>
    /// Reverse table: each keyboard-font code becomes its Zawgyi code. Three codes expand to two
    /// Zawgyi codes, so the output can be longer than the input. Everything unlisted passes
    /// through, including characters that are already in the Myanmar block. An empty string returns
    /// an empty string; null throws when Length is read.
    /// </summary>
    public static string ConvertWinMyanmarToZawgyi(string strWinMyanmar)
    {
        string strZawgyi = "";

        //Go through the whole string
        for (int i = 0; i <= strWinMyanmar.Length - 1; i++)
        {
            int tempUcodeVal = strWinMyanmar[i];
            int tempZgVal = 0;
            
            switch (tempUcodeVal)
            {
                case 0x75:
                    tempZgVal = 0x1000;
                    break;
                case 0x63:
                    tempZgVal = 0x1001;
                    break;
                case 0x2a:
                    tempZgVal = 0x1002;
                    break;
                case 0x43:
                    tempZgVal = 0x1003;
                    break;
                case 0x69:
                    tempZgVal = 0x1004;
                    break;
                case 0x70:
                    tempZgVal = 0x1005;
                    break;
                case 0x71:
                    tempZgVal = 0x1006;
                    break;
                case 0x5a:
                    tempZgVal = 0x1007;
                    break;
                case 0xf5:
                    tempZgVal = 0x1008;
                    break;
                case 0xda:
                    tempZgVal = 0x1009;
                    break;
                case 0x6e:
                    tempZgVal = 0x100a;
                    break;
                case 0x23:
                    tempZgVal = 0x100b;
                    break;
                case 0x58:
                    tempZgVal = 0x100c;
                    break;
                case 0x21:
                    tempZgVal = 0x100d;
                    break;
                case 0xa1:
                    tempZgVal = 0x100e;
                    break;
                case 0x50:
                    tempZgVal = 0x100f;
                    break;
                case 0x77:
                    tempZgVal = 0x1010;
                    break;
                case 0x78:
                    tempZgVal = 0x1011;
                    break;
                case 0x27:
                    tempZgVal = 0x1012;
                    break;
                case 0x22:
                    tempZgVal = 0x1013;
                    break;
                case 0x65:
                    tempZgVal = 0x1014;
                    break;
                case 0x79:
                    tempZgVal = 0x1015;
                    break;
                case 0x7a:
                    tempZgVal = 0x1016;
                    break;
                case 0x41:
                    tempZgVal = 0x1017;
                    break;
                case 0x62:
                    tempZgVal = 0x1018;
                    break;
                case 0x72:
                    tempZgVal = 0x1019;
                    break;
                case 0x2c:
                    tempZgVal = 0x101a;
                    break;
                case 0x26:
                    tempZgVal = 0x101b;
                    break;
                case 0x76:
                    tempZgVal = 0x101c;
                    break;
                case 0xea:
                    tempZgVal = 0x101d;
                    break;
                case 0x6f:
                    tempZgVal = 0x101e;
                    break;
                case 0x5b:
                    tempZgVal = 0x101f;
                    break;
                case 0x56:
                    tempZgVal = 0x1020;
                    break;
                case 0x74:
                    tempZgVal = 0x1021;
                    break;
                case 0xa3:
                    tempZgVal = 0x1023;
                    break;
                case 0xfe:
                    tempZgVal = 0x1024;
                    break;
                case 0x4f:
                    tempZgVal = 0x1025;
                    break;
                case 0xe8:
                    tempZgVal = 0x1026;
                    break;
                case 0xeb:
                    tempZgVal = 0x1029;
                    break;
                case 0xec:
                    tempZgVal = 0x102a;
                    break;
                case 0x67:
                    tempZgVal = 0x102b;
                    break;
                case 0x6d:
                    tempZgVal = 0x102c;
                    break;
                case 0x64:
                    tempZgVal = 0x102d;
                    break;
                case 0x44:
                    tempZgVal = 0x102e;
                    break;
                case 0x6b:
                    tempZgVal = 0x102f;
                    break;
                case 0x6c:
                    tempZgVal = 0x1030;
                    break;
                case 0x61:
                    tempZgVal = 0x1031;
                    break;
                case 0x4a:
                    tempZgVal = 0x1032;
                    break;
                case 0x4b:
                    tempZgVal = 0x1033;
                    break;
                case 0x4c:
                    tempZgVal = 0x1034;
                    break;
                case 0x48:
                    tempZgVal = 0x1036;
                    break;
                case 0x68:
                    tempZgVal = 0x1037;
                    break;
                case 0x3b:
                    tempZgVal = 0x1038;
                    break;
                case 0x66:
                    tempZgVal = 0x1039;
                    break;
                case 0x73:
                    tempZgVal = 0x103a;
                    break;
                case 0x6a:
                    tempZgVal = 0x103b;
                    break;
                case 0x47:
                    tempZgVal = 0x103c;
                    break;
                case 0x53:
                    tempZgVal = 0x103d;
                    break;
                case 0x30:
                    tempZgVal = 0x1040;
                    break;
                case 0x31:
                    tempZgVal = 0x1041;
                    break;
                case 0x32:
                    tempZgVal = 0x1042;
                    break;
                case 0x33:
                    tempZgVal = 0x1043;
                    break;
                case 0x34:
                    tempZgVal = 0x1044;
                    break;
                case 0x35:
                    tempZgVal = 0x1045;
                    break;
                case 0x36:
                    tempZgVal = 0x1046;
                    break;
                case 0x37:
                    tempZgVal = 0x1047;
                    break;
                case 0x38:
                    tempZgVal = 0x1048;
                    break;
                case 0x39:
                    tempZgVal = 0x1049;
                    break;
                case 0x3f:
                    tempZgVal = 0x104a;
                    break;
                case 0x2f:
                    tempZgVal = 0x104b;
                    break;
                case 0xfc:
                    tempZgVal = 0x104c;
                    break;
                case 0xed:
                    tempZgVal = 0x104d;
                    break;
                case 0xa4:
                    tempZgVal = 0x104e;
                    break;
                case 0x5c:
                    tempZgVal = 0x104f;
                    break;
                case 0x3a:
                    tempZgVal = 0x105a;
                    break;
                case 0xfa:
                    tempZgVal = 0x1060;
                    break;
                case 0xa9:
                    tempZgVal = 0x1061;
                    break;
                case 0xbe:
                    tempZgVal = 0x1062;
                    break;
                case 0xa2:
                    tempZgVal = 0x1063;
                    break;
                case 0x46:
                    tempZgVal = 0x1064;
                    break;
                case 0xf6:
                    tempZgVal = 0x1065;
                    break;
                case 0xe4:
                    tempZgVal = 0x1066;
                    break;
                case 0xf9:
                    tempZgVal = 0x1067;
                    break;
                case 0xc6:
                    tempZgVal = 0x1068;
                    break;
                case 0xd1:
                    tempZgVal = 0x1069;
                    break;
                case 0xfb:
                    tempZgVal = 0x106a;
                    break;
                case 0xf1:
                    tempZgVal = 0x106b;
                    break;
                case 0xb3:
                    tempZgVal = 0x106c;
                    break;
                case 0xb2:
                    tempZgVal = 0x106d;
                    break;
                case 0xd7:
                    tempZgVal = 0x106e;
                    break;
                case 0xb9:
                    tempZgVal = 0x106f;
                    break;
                case 0xd6:
                    tempZgVal = 0x1070;
                    break;
                case 0xe5:
                    tempZgVal = 0x1071;
                    break;
                case 0xc5:
                    tempZgVal = 0x1072;
                    break;
                case 0xac:
                    tempZgVal = 0x1073;
                    break;
                case 0xa6:
                    tempZgVal = 0x1074;
                    break;
                case 0xb4:
                    tempZgVal = 0x1075;
                    break;
                case 0xa8:
                    tempZgVal = 0x1076;
                    break;
                case 0xe9:
                    tempZgVal = 0x1077;
                    break;
                case 0xdc:
                    tempZgVal = 0x1078;
                    break;
                case 0xe6:
                    tempZgVal = 0x1079;
                    break;
                case 0xc1:
                    tempZgVal = 0x107a;
                    break;
                case 0xc7:
                    tempZgVal = 0x107b;
                    break;
                case 0xae:
                    tempZgVal = 0x107c;
                    break;
                case 0xdf:
                    tempZgVal = 0x107d;
                    break;
                case 0x4d:
                    tempZgVal = 0x107e;
                    break;
                case 0x4e:
                    tempZgVal = 0x107f;
                    break;
                case 0x42:
                    tempZgVal = 0x1080;
                    break;
                case 0x60:
                    tempZgVal = 0x1081;
                    break;
                case 0x7e:
                    tempZgVal = 0x1082;
                    break;
                case 0xee:
                    tempZgVal = 0x1083;
                    break;
                case 0xef:
                    tempZgVal = 0x1084;
                    break;
                case 0xf4:
                    tempZgVal = 0x1085;
                    break;
                case 0xf3:
                    tempZgVal = 0x1086;
                    break;
                case 0xa7:
                    tempZgVal = 0x1087;
                    break;
                case 0x49:
                    tempZgVal = 0x1088;
                    break;
                case 0xaa:
                    tempZgVal = 0x1089;
                    break;
                case 0x54:
                    tempZgVal = 0x108a;
                    break;
                case 0xd8:
                    tempZgVal = 0x108b;
                    break;
                case 0xd0:
                    tempZgVal = 0x108c;
                    break;
                case 0xf8:
                    tempZgVal = 0x108d;
                    break;
                case 0xf0:
                    tempZgVal = 0x108e;
                    break;
                case 0x45:
                    tempZgVal = 0x108f;
                    break;
                case 0xbd:
                    tempZgVal = 0x1090;
                    break;
                case 0x40:
                    tempZgVal = 0x1091;
                    break;
                case 0x7c:
                    tempZgVal = 0x1092;
                    break;
                case 0x7b:
                    tempZgVal = 0x1027;
                    break;
                case 0x59:
                    tempZgVal = 0x1094;
                    break;
                case 0x55:
                    tempZgVal = 0x1095;
                    break;
                case 0xc9:
                    tempZgVal = 0x1096;
                    break;
                case 0xa5:
                    tempZgVal = 0x1097;
                    break;
                case 0x51:
                    tempZgVal = 0x103a;
                    strZawgyi += "" + (char)0x103d;
                    break;
                case 0x52:
                    tempZgVal = 0x107d;
                    strZawgyi += "" + (char)0x103c;
                    break;
                case 0x57:
                    tempZgVal = 0x107d;
                    strZawgyi += "" + (char)0x108a;
                    break;
                // Unlisted codes keep their value and are appended unchanged by the shared append
                // below.
                default:
                    tempZgVal = tempUcodeVal;
                    break;
            }

            strZawgyi += "" + (char)tempZgVal;
        }

        return strZawgyi;
    }
    public static string ConvertCountryToCode(string strCountryCode)
    {
        _ = Enum.Parse(typeof(CountryCode), strCountryCode, true);
        return "";
    }

    public static MyanmarFontType DetectEncoding(string input)
    {
        MyanmarFontType detectFont = MyanmarFontType.None;
        bool isUnicodeMatch = false;

        foreach (string item in IS_MYANMAR_RANGE.Split('|'))
        {
            if (new Regex(item).Match(input).Success)
            {
                break;
            }
        }

        // Stops at the first piece that matches. isUnicodeMatch then stays true, and the Zawgyi
        // loop is skipped.
        foreach (string item in IS_UNICODE_MY.Split('|'))
        {
            isUnicodeMatch = new Regex(item).Match(input).Success;
            if (isUnicodeMatch)
            {
                detectFont = MyanmarFontType.Unicode;
                break;
            }
        }

        if (!isUnicodeMatch)
        {
            foreach (string item in IS_ZAWGYI.Split('|'))
            {
                if (new Regex(item).Match(input).Success)
                {
                    detectFont = MyanmarFontType.Zawgyi;
                    break;
                }
            }
        }

        return detectFont;
    }
}
