/*
 * Keeps one array of text meshes per font and shows only the array that matches the current
 * localisation language. On Awake and on each "OnLanguageChanged" message it re-reads the
 * language, switches the visible objects and fills them with localised or literal text from
 * txtIDs. Myanmar text is converted to Zawgyi, and both branches can wrap lines.
 */
using UnityEngine;

public class FontSelectors_EasyFont : MonoBehaviour {

	public bool bLocalise = true;
	public EasyFontTextMesh[] MyanmarFonts;
	public EasyFontTextMesh[] UnicodeFonts;
	public string[] txtIDs;
    public int charPerLine;

    /// <summary>
    /// Copy of Localisation.instance.Language, refreshed only in Awake and OnLanguageChanged.
    /// </summary>
    ELanguage curLanguage;

	void Awake () {
        curLanguage = Localisation.instance.Language;

        ActivateFont(curLanguage);
    }

    void SetTexts()
    {
        // i advances only for non-null entries, so txtIDs[i] pairs with the n-th present text
        // mesh, and a null slot uses no ID.
        int i = 0;
        switch (curLanguage)
        {
            case ELanguage.Myanmar:
                i = 0;
                foreach (EasyFontTextMesh txtObj in MyanmarFonts)
                {
                    if (txtObj)
                    {
                        string strText = "";
                        if (bLocalise)
                        {
                            strText = Localisation.instance.GetText(txtIDs[i]);
                        }
                        else
                        {
                            // With bLocalise off, the txtIDs entries are shown as the text itself.
                            strText = txtIDs[i];
                        }
                        strText = GlobalVariables.ConvertToZawgyi(strText);

                        if (charPerLine > 0)
                        {
                            // The wrap width is half again as wide for converted Myanmar text, so
                            // charPerLine 20 wraps at 30; the cast truncates, so 15 gives 22.
                            strText = Utility.lineWrap(strText, (int)(charPerLine * 1.5f), true);
                        }
                        txtObj.Text = strText;
                        i++;
                    }
                }
                break;

            case ELanguage.Unicode:
            default:
                i = 0;
                foreach (EasyFontTextMesh txtObj in UnicodeFonts)
                {
                    if (txtObj)
                    {
                        string strText = "";
                        if (bLocalise)
                        {
                            strText = Localisation.instance.GetText(txtIDs[i]);
                        }
                        else
                        {
                            strText = txtIDs[i];
                        }

                        if (charPerLine > 0)
                        {
                            strText = Utility.lineWrap(strText, charPerLine, true);
                        }
                        txtObj.Text = strText;
                        i++;
                    }
                }
                break;
        }
    }

	/// <summary>
	/// Both arrays are hidden first so that switching languages never leaves the previous font
	/// visible; then the chosen array is shown and filled.
	/// </summary>
	void ActivateFont(ELanguage language) {
		foreach(EasyFontTextMesh txtObj in MyanmarFonts) {
			if(txtObj) txtObj.gameObject.SetActive(false);
		}

		foreach(EasyFontTextMesh txtObj in UnicodeFonts) {
			if(txtObj) txtObj.gameObject.SetActive(false);
		}

		switch(language) {
			case ELanguage.Myanmar:
				foreach(EasyFontTextMesh txtObj in MyanmarFonts) {
					if(txtObj) {
						txtObj.gameObject.SetActive(true);
					}
				}
				break;

			case ELanguage.Unicode:
			default:
				foreach(EasyFontTextMesh txtObj in UnicodeFonts) {
					if(txtObj) {
						txtObj.gameObject.SetActive(true);
					}
				}
				break;
		}

		SetTexts();
	}

    void OnEnable()
    {
        // This is paired with RemoveListener in OnDisable, so a disabled object gets no language
        // changes.
        Messenger<bool>.AddListener("OnLanguageChanged", OnLanguageChanged);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener("OnLanguageChanged", OnLanguageChanged);
    }

    void OnLanguageChanged(bool val)
    {
        curLanguage = Localisation.instance.Language;
        print("Languag Changed to : " + curLanguage);

        ActivateFont(curLanguage);
        SetTexts();
    }

    void OnApplicationPause(bool status)
    {
        // Rewrites the active texts on each pause or resume.
        SetTexts();
    }
}
