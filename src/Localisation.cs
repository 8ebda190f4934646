using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The game's texts in English and Myanmar, read once from Resources/Localisation.json:
/// { "ID_X": { "English": "...", "Myanmar": "..." } }. The Myanmar texts are Zawgyi, the encoding
/// the game's Myanmar font shows. An ID that is not in the file comes back as itself, because
/// callers also pass plain text through GetText.
/// </summary>
public class Localisation
{
    private static Localisation s_Instance = null;
    public static Localisation instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new Localisation();
            return s_Instance;
        }
    }

    Dictionary<string, JObject> texts = new Dictionary<string, JObject>();

    /// <summary>
    /// The saved choice (PlayerProfile.Language "English" or "Myanmar"); Myanmar when none is saved.
    /// </summary>
    public ELanguage Language { get; private set; }

    Localisation()
    {
        Language = PlayerProfile.Language == "English" ? ELanguage.English : ELanguage.Myanmar;

        TextAsset asset = Resources.Load<TextAsset>("Localisation");
        if (asset == null)
        {
            Debug.Log("Could not load Resources/Localisation");
            return;
        }

        foreach (KeyValuePair<string, JToken> item in JObject.Parse(asset.text))
        {
            if (item.Value is JObject entry)
                texts[item.Key] = entry;
        }
    }

    public string GetText(string id)
    {
        return GetText(id, Language);
    }

    /// <summary>
    /// English and Unicode (the non-Myanmar font) give the English text; Myanmar and
    /// Myanmar_Zawgyi the Myanmar one; None the current language's.
    /// </summary>
    public string GetText(string id, ELanguage language)
    {
        if (string.IsNullOrEmpty(id) || !texts.TryGetValue(id, out JObject entry))
            return id;

        if (language == ELanguage.None)
            language = Language;

        string key = (language == ELanguage.Myanmar || language == ELanguage.Myanmar_Zawgyi) ? "Myanmar" : "English";
        string text = (string)entry[key];
        return text ?? id;
    }

    /// <summary>
    /// Saves the choice and tells every text to show itself again ("OnLanguageChanged").
    /// </summary>
    public void ChangeLanguage(ELanguage language)
    {
        Language = language == ELanguage.English || language == ELanguage.Unicode ? ELanguage.English : ELanguage.Myanmar;
        PlayerProfile.Language = Language == ELanguage.English ? "English" : "Myanmar";
        Messenger<bool>.Invoke("OnLanguageChanged", true);
    }
}
