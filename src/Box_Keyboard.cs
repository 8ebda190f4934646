/*
 * An on-screen keyboard panel that builds text in inputText and hands it to one target: a
 * UI_InputField on Enter, or a UI_Text that is mirrored after each edit and given an empty submit
 * when the panel closes. Started wires the hide and clear buttons, parses the character tables and
 * labels the keys. Each key press goes through KeyboardButtonClicked, which edits the buffer,
 * cycles the shift layer or language, and calls AssignTexts to relabel every key from the table
 * for the current language and layer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using AldaRex;

public class Box_Keyboard : HUDBox
{
	/// <summary>
	/// The instance lookup finds the first Box_Keyboard in the scene and caches it; when none
	/// exists it logs and returns null, so callers need one in the scene.
	/// </summary>
	private static Box_Keyboard s_Instance = null;
	public  static Box_Keyboard instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_Keyboard)) as Box_Keyboard;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
				}
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit() 
	{
		// Clearing the cached static makes the next lookup search the scene again instead of
		// holding a stale reference.
		s_Instance = null;
	}   

	#region UI Elements	

	public InputField inputText;

	public UI_InputField targetInputText = null;
	public UI_Text txtInput = null;

	public UI_Button btnHide;
	public UI_Button btnClear;

	/// <summary>
	/// Selects the column of the character tables shown on the keys; 0 is the base layer.
	/// </summary>
	private int shiftedIndex = 0;

	public KeyboardButton[] keyboardButtons;

	public Text txtShift;
	public Text txtLanguage;

	public KeyboardLanguage lang = KeyboardLanguage.MMZawGyi;

	/// <summary>
	/// Number of layers for the current language (2 for English, 4 for the Myanmar table); it is
	/// recomputed only on a Shift press and is shown in the shift label.
	/// </summary>
	private int maxShift = 4;

	/// <summary>
	/// Only one target is active at a time; clearing txtInput means edits are not mirrored and
	/// Enter submits to this field.
	/// </summary>
	public void Show(UI_InputField inputField)
	{
		this.targetInputText = inputField;
		this.txtInput = null;
		base.Show ();
	}

	/// <summary>
	/// A UI_Text target gets the buffer copied into it after each edit and an empty OnSubmit when
	/// the keyboard is dismissed.
	/// </summary>
	public void Show(UI_Text txtInput)
	{
		this.txtInput = txtInput;
		this.targetInputText = null;
		base.Show ();
	}

	protected override void onBack()
	{
		// Hides first, then sends an empty submit to a UI_Text target; a UI_InputField target is
		// not notified.
		Hide ();

		if (txtInput != null) {
			txtInput.OnSubmit ("");
		}
	}

	public override void Hide ()
	{
		base.Hide ();

		if (!PR_Config.bReleaseVersion) {
			Debug.Log ("Hiding keyboard");
		}
	}

	protected override void Started ()
	{
		btnHide.AddEventListener (gameObject, "onHide");
		btnClear.AddEventListener (gameObject, "onClear");

		InitialiseCharacters ();
		AssignTexts (shiftedIndex);
	}

	protected override void OnScriptEnable ()
	{
	}

	protected override void OnScriptDisable ()
	{
	}

	void onHide()
	{
		if (txtInput != null) {
			txtInput.OnSubmit ("");
		}
		Hide();
	}

	void onClear()
	{
		// Clears the buffer and the mirrored UI_Text but submits nothing.
		inputText.text = "";
		if (txtInput != null) {
			txtInput.Text = inputText.text;
		}
	}

	#endregion

	#region KEYBOARD	

	public override void Show ()
	{
		base.Show ();
	}  

	#endregion

	/// <summary>
	/// Parses the raw rows into 2D tables: spaces are stripped, then each row is split on commas.
	/// For example "q, Q" becomes "q,Q" and then ["q","Q"], so charactersEngArr[10,0] is "q" and
	/// [10,1] is "Q". Each row needs at least 2 English or 4 Myanmar fields, or the copy loop
	/// throws IndexOutOfRangeException.
	/// </summary>
	public void InitialiseCharacters()
	{
		// One row per key; row i labels keyboardButtons[i] in AssignTexts.
		int charactersLength = 36;
		charactersEng = new string[charactersLength];
		charactersMM = new string[charactersLength];

		charactersEngArr = new string[charactersLength, 2];
		charactersMMArr = new string[charactersLength, 4];

		InitaliseCharactersEng ();
		InitaliseCharactersMM ();

		//English
		int i = 0;
		foreach (string item in charactersEng) 
		{
			// Removing spaces before splitting turns "1, !" into "1" and "!" rather than "1" and "
			// !"; it also drops padding inside the Myanmar entries.
			string[] items = item.Replace(" ","").Split(',');
			for (int j = 0; j < 2; j++)
			{
				charactersEngArr [i, j] = items[j];
			}
			i++;
		}

		//MM
		i = 0;
		foreach (string item in charactersMM) 
		{
			string[] items = item.Replace(" ","").Split(',');
			for (int j = 0; j < 4; j++)
			{
				charactersMMArr [i, j] = items[j];
			}
			i++;
		}
	}

	string[] charactersEng;
	string[] charactersMM;

	string[,] charactersEngArr;
	string[,] charactersMMArr;

	/// <summary>
	/// Rows follow the digit row and the three letter rows; column 0 is the unshifted character and
	/// column 1 the shifted one.
	/// </summary>
	void InitaliseCharactersEng()
	{
		charactersEng[0] = "1, !";
		charactersEng[1] = "2, @";
		charactersEng[2] = "3, #";
		charactersEng[3] = "4, $";
		charactersEng[4] = "5, %";
		charactersEng[5] = "6, ^";
		charactersEng[6] = "7, &";
		charactersEng[7] = "8, *";
		charactersEng[8] = "9, (";
		charactersEng[9] = "0, )";

		charactersEng[10] = "q, Q";
		charactersEng[11] = "w, W";
		charactersEng[12] = "e, E";
		charactersEng[13] = "r, R";
		charactersEng[14] = "t, T";
		charactersEng[15] = "y, Y";
		charactersEng[16] = "u, U";
		charactersEng[17] = "i, I";
		charactersEng[18] = "o, O";
		charactersEng[19] = "p, P";

		charactersEng[20] = "a, A";
		charactersEng[21] = "s, S";
		charactersEng[22] = "d, D";
		charactersEng[23] = "f, F";
		charactersEng[24] = "g, G";
		charactersEng[25] = "h, H";
		charactersEng[26] = "j, J";
		charactersEng[27] = "k, K";
		charactersEng[28] = "l, L";

		charactersEng[29] = "z, Z";
		charactersEng[30] = "x, X";
		charactersEng[31] = "c, C";
		charactersEng[32] = "v, V";
		charactersEng[33] = "b, B";
		charactersEng[34] = "n, N";
		charactersEng[35] = "m, M";
	}

	/// <summary>
	/// Each row holds four comma-separated entries, one per shift layer. Row order matches the
	/// English table, so a button keeps its row index in both languages.
	/// </summary>
	void InitaliseCharactersMM()
	{
		charactersMM[0] = "1, ဍ, ၮ, ၮ";
		charactersMM[1] = "2, ႑, ႑, ႑ ";
		charactersMM[2] = "3, ဋ, ႗,   ၬ";
		charactersMM[3] = "4, ၌, ၌, ၎";
		charactersMM[4] = "5, %,  ဩ, ဪ";
		charactersMM[5] = "6, /,  /,  /";
		charactersMM[6] = "7, ရ, ႐, ႐";
		charactersMM[7] = "8, ဂ,  ၢ,  ၢ";
		charactersMM[8] = "9, (, ၏, ႒ ";
		charactersMM[9] = "0, ), ဝ, ဦ";

		charactersMM[10] = "ဆ,  ွ ်  ,    ၦ,  ႇ်";
		charactersMM[11] = "တ,  ၽႊ,    ၱ,  ၽႊ";
		charactersMM[12] = "န, ႏ,  ၷ,   ႖ ";
		charactersMM[13] = "မ,  ၽြ,  ၼ ,  ၽြ ";
		charactersMM[14] = "အ,  ႊ, ဤ ,  ဣ";
		charactersMM[15] = "ပ, ႔ ,   ၸ , ႕";
		charactersMM[16] = "က, ႕,   ၠ,   ဟ";
		charactersMM[17] = "င,  ႈ, ၍, ၍";
		charactersMM[18] = "သ, ဥ, ႆ, ၪ";
		charactersMM[19] = "စ, ဏ,  ၥ,    ၰ";

		charactersMM[20] = "ေ, ဗ,  ၺ,  ၺ";
		charactersMM[21] = "်,  ွ,  ၽ,  ႇ";
		charactersMM[22] = "   ိ, ီ, ႎ,  ႌ";
		charactersMM[23] = "  ္,  ၤ,   ႍ,   ႋ";
		charactersMM[24] = "  ါ,  ြ,  ြ,  ြ";
		charactersMM[25] = "  ့,  ံ,  ့, `ံ";
		charactersMM[26] = " ျ   , ဲ ,  ႃ ,  ႄ   ";
		charactersMM[27] = "  ု, ဳ ,   ႉ ,  ႉ";
		charactersMM[28] = "း,  ူ, ဴ , ဴ";

		charactersMM[29] = "ဖ, ဇ ,  ၹ ,  ၨ";
		charactersMM[30] = "ထ, ဌ ,    ၳ,    ၭ";
		charactersMM[31] = "ခ, ဃ ,  ၡ ,    ၣ ";
		charactersMM[32] = "လ, ဠ ,    ႅ ,    ႅ";
		charactersMM[33] = "ဘ, ႀ    ,    ၻ ,   ၻ";
		charactersMM[34] = "ည, ၿ   , ဉ  , ႁ   ";
		charactersMM[35] = "ာ, ၾ    , ႂ   , ႂ    ";
	}

	/// <summary>
	/// Walks keyboardButtons in order: button i gets row i and column shiftedIndex of the active
	/// table, so there can be no more than 36 buttons. The label is 1-based; for example,
	/// shiftedIndex 1 with maxShift 4 shows "Shift (2/4)".
	/// </summary>
	public void AssignTexts(int shiftedIndex)
	{
		int i = 0;

		foreach (KeyboardButton button in keyboardButtons)
		{
			string text = "";
			if (lang == KeyboardLanguage.English) {
				text = charactersEngArr [i, shiftedIndex];
			} else {
				text = charactersMMArr [i, shiftedIndex];
			}
			button.ApplyText (lang, text);
			txtShift.text =string.Format("Shift ({0}/{1})", shiftedIndex+1, maxShift);
			i++;
		}
	}

	void KeyboardButtonClicked(KeyboardButton btnKeyboard)
	{		
		switch (btnKeyboard.keyboardType) {
		case KeyboardKeyType.Delete:
			// On an empty buffer nothing is removed, but the mirror is still refreshed.
			if (inputText.text.Length > 0)
			{
				inputText.text = inputText.text.Remove(inputText.text.Length-1);
			}
			if (txtInput != null) {
				txtInput.Text = inputText.text;
			}
			break;

		case KeyboardKeyType.Enter:
			// The UI_InputField target takes precedence. After submitting, the panel hides and the
			// buffer is emptied so the next session starts blank.
			if (targetInputText != null) {
				targetInputText.OnSubmit (inputText.text);
			} else if (txtInput != null) {
				txtInput.OnSubmit (inputText.text);
			}
			Hide();
			inputText.text = "";
			break;

		case KeyboardKeyType.Keys:
			// Appends the key's current label, so the character from the active layer is typed.
			// The shift layer then drops back to 0, so a shift applies to one key only.
			inputText.text = inputText.text + btnKeyboard.text.text;
			if (txtInput != null) {
				txtInput.Text = inputText.text;
			}

			if (shiftedIndex != 0) {
				shiftedIndex = 0;
			}
			AssignTexts (shiftedIndex);
			break;

		case KeyboardKeyType.Language:

			if (lang == KeyboardLanguage.English)
			{
				lang = KeyboardLanguage.MMZawGyi;
			}
			else
			{
				lang = KeyboardLanguage.English;
			}

			// Resets to layer 0 before relabeling, because the Myanmar table has columns 2 and 3
			// that the English table does not.
			shiftedIndex = 0;
			AssignTexts(shiftedIndex);

			if (lang == KeyboardLanguage.English)
			{
				txtLanguage.text = "ENG";
			}
			else
			{
				txtLanguage.text = "MM";
			}

			break;

		case KeyboardKeyType.Shift:
			
			if (lang == KeyboardLanguage.English)
			{
				maxShift = 2;
			}
			else
			{
				maxShift = 4;
			}

			// Advances and wraps at maxShift: English cycles 0→1→0, and Myanmar cycles 0→1→2→3→0.
			shiftedIndex += 1;
			if (shiftedIndex >= maxShift)
			{
				shiftedIndex = 0;
			}

			AssignTexts (shiftedIndex);
			break;

		case KeyboardKeyType.Spacebar:
			// A space leaves the shift layer unchanged, unlike character keys.
			inputText.text = inputText.text + " ";
			if (txtInput != null) {
				txtInput.Text = inputText.text;
			}
			break;
			
		}
	}
}
