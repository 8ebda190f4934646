using UnityEngine;

/// <summary>
/// The two fonts of the UI texts: the Zawgyi font for Myanmar, and the Unicode font for the other
/// languages. Fonts left empty in the inspector are loaded from Resources/Fonts. When the scene has
/// no UI_FontManager, instance makes one.
/// </summary>
public class UI_FontManager : MonoBehaviour
{
    private static UI_FontManager s_Instance = null;
    public static UI_FontManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(UI_FontManager)) as UI_FontManager;
                if (s_Instance == null)
                    s_Instance = new GameObject("UI_FontManager").AddComponent<UI_FontManager>();
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    public Font unityFontMyanmar;
    public Font unityFontUnicode;

    void Awake()
    {
        if (unityFontMyanmar == null)
            unityFontMyanmar = Resources.Load<Font>("Fonts/Zawgyi-One");
        if (unityFontUnicode == null)
            unityFontUnicode = Resources.Load<Font>("Fonts/Unicode");
    }
}
