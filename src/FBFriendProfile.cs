/*
 * Holds one Facebook friend's id, display name and profile-picture URL, filled from a parsed
 * Hashtable. The name goes through DecodeString. DecodeString returns the name unchanged unless it
 * contains a character above 0xFF. If it does, the name is read as Base64 and then converted
 * through UTF-16 and ASCII.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Text;

public class FBFriendProfile {
    public string id;
    public string name;
    public string picture_link;

    public FBFriendProfile () {
    }
    public FBFriendProfile (Hashtable data) {
        SetData (data);
    }

    private void SetData (Hashtable data) {
        id = AldaRex.PR_Utility.ParseString(data, "id");
        name = DecodeString(AldaRex.PR_Utility.ParseString(data, "name"));
        // The picture URL is built from the id alone; no picture field is read from the hashtable.
        picture_link = string.Format("https://graph.facebook.com/{0}/picture?type=large", id);
    }

    private string DecodeString (string strOrig) {
        if (!ContainsUnicodeCharacter(strOrig)) return strOrig;

        UnicodeEncoding encoding = new UnicodeEncoding();
        byte[] DecodedBytes = Convert.FromBase64String(strOrig);
        string fromEncoding = encoding.GetString(DecodedBytes);
        byte[] stringBytes = System.Text.Encoding.ASCII.GetBytes(fromEncoding);
        return encoding.GetString(stringBytes);
    }

    private string EncodeString (string strOrig) {
        if (!ContainsUnicodeCharacter(strOrig)) return strOrig;

        UnicodeEncoding encoding = new UnicodeEncoding();
        byte[] EncodedBytes = encoding.GetBytes(strOrig);
        string fromEncoding = System.Text.Encoding.ASCII.GetString(EncodedBytes);
        return Convert.ToBase64String(encoding.GetBytes(fromEncoding));
    }

    public bool ContainsUnicodeCharacter(string input)
    {
        // True when any character lies outside the Latin-1 range. For example, "é" (0xE9) gives
        // false. A null input throws, because Any enumerates it.
        return input.Any(c => c > 0xFF);
    }
}
