/*
 * Keyboard key that shows its label and turns objMiddleBreak on or off depending on whether the
 * label is in a fixed character list. When clicked, it passes itself up the hierarchy through a
 * KeyboardButtonClicked message.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyboardButton : UI_Button
{
    public KeyboardKeyType keyboardType;
    public GameObject objMiddleBreak;
    public Text text;

    protected override void Awaked()
    {
    	base.Awaked();

        // Found once in Awaked; ApplyText writes to it, so a child Text is required.
        text = this.transform.GetComponentInChildren<Text>();
    }

    protected override void Started()
    {
    	base.Started();
    }

    public void ApplyText(KeyboardLanguage lang, string str)
    {
        text.text = str;

        // The lookup below sets objMiddleBreak again for every language, so the list match decides
        // the final state.
        if (lang == KeyboardLanguage.English)
            objMiddleBreak.SetActive(false);

        string[] vowelLetters = new string[]{"ၬ","ၦ","ၱ","ၷ","႖","ၼ","ႊ","႔","ၸ","႕","႕","ၠ","ႈ","ၥ","ၰ","ၺ","ွ","ႇ","ိ","ီ","ႎ","္","ၤ","ႍ","ႋ","ါ","ြ","့","ံ","`ံ","ဲ","ု","ႉ","ၵ","ၶ","ၹ","ၨ","ၳ","ၭ","ၡ","ၣ","ႅ","ၻ","ၩ"};
        // Exact whole-string match. A multi-character label matches only if it is listed as that
        // exact string.
        int indxFind = System.Array.IndexOf(vowelLetters, str);
        if (indxFind > -1)
            objMiddleBreak.SetActive(true);
        else
            objMiddleBreak.SetActive(false);
    }

    protected override void onClicked()
    {
        base.onClicked();

        SendMessageUpwards("KeyboardButtonClicked", this);
    }
}
