/*
 * Checks the Myanmar text layer through round trips. PR_CodeConverter is tested for converting
 * between Unicode, Zawgyi and WinMyanmar in both directions and for detecting an encoding.
 * MMText.processText is tested for syllable breaking and for mapping into private-use code points.
 * Box_Keyboard is driven through Game.Do taps, into an input field or into a UI_Text that forwards
 * the submitted text to a listener.
 */
using System.Linq;
using Lordatec.MMText;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Enc = PR_CodeConverter.MyanmarFontType;

/// <summary>Issue 17: Myanmar text conversion (J27) and the on-screen keyboard (J26).</summary>
public class TextConversionTests
{
	/// <summary>
	/// The full GlobalVariables alphabets form one extra case, so every letter's Unicode and Zawgyi
	/// forms are checked as a pair. MemberData needs this field to be public and static.
	/// </summary>
	public static readonly TheoryData<string, string> Alphabets = new TheoryData<string, string> { { GlobalVariables.myanUnicodeAlphabets, GlobalVariables.myanAlphabets } };

	[Theory]
	[InlineData("မြန်မာ", "\u103B\u1019\u1014\u1039\u1019\u102C")]
	[InlineData("သင်္ချိုင်း", "\u101E\u1001\u1064\u103A\u102D\u1033\u1004\u1039\u1038")]
	[InlineData("ကျွန်တော်", "\u1000\u107D\u103C\u1014\u1039\u1031\u1010\u102C\u1039")]
	[InlineData("ဗုဒ္ဓ", "\u1017\u102F\u1012\u1076")]
	[InlineData("ရှေ့", "\u1031\u101B\u103D\u1095")]
	[InlineData("ကြွေး", "\u1031\u1082\u1000\u103C\u1038")]
	[InlineData("ရွှေ", "\u1031\u101B\u108A")]
	[InlineData("နှုတ်", "\u108F\u103D\u102F\u1010\u1039")]
	[InlineData("ဥက္ကဋ္ဌ", "\u1025\u1000\u1060\u1092")]
	[InlineData("ကုလသမ္မဂ", "\u1000\u102F\u101C\u101E\u1019\u107C\u1002")]
	[MemberData(nameof(Alphabets))]
	public void UnicodeAndZawgyiConvertBothWays(string unicode, string zawgyi)
	{
		// Each case asserts both directions, so a conversion that loses information fails even if
		// one direction passes.
		Assert.Equal(zawgyi, PR_CodeConverter.ConvertUnicodeToZawgyi(unicode));
		Assert.Equal(unicode, PR_CodeConverter.ConvertZawgyiToUnicode(zawgyi));
	}

	[Theory]
	[InlineData("မဂၤလာပါ", "r*Fvmyg")]
	[InlineData("ေက်ာင္း", "ausmif;")]
	[InlineData("ဥကၠ႒", "Ou\u00FA|")]
	[InlineData("၁၀", "10")]
	public void ZawgyiAndWinMyanmarConvertBothWays(string zawgyi, string win)
	{
		Assert.Equal(win, PR_CodeConverter.ConvertZawgyiToWinMyanmar(zawgyi));
		Assert.Equal(zawgyi, PR_CodeConverter.ConvertWinMyanmarToZawgyi(win));
	}

	[Theory]
	[InlineData("ကျောင်း", Enc.Unicode)]
	[InlineData("ပြောကြားလိုက်ပါတယ်။", Enc.Unicode)]
	[InlineData("ေက်ာင္း", Enc.Zawgyi)]
	[InlineData("ျမန္မာ", Enc.Zawgyi)]
	[InlineData("သင္း", Enc.Zawgyi)]
	[InlineData("ဗုဒ္ဓ", Enc.None)]
	[InlineData("Hello", Enc.None)]
	public void DetectEncodingTellsUnicodeFromZawgyi(string text, Enc font)
	{
		// The cases expect None both for Latin text and for one Myanmar word, so detection is more
		// than a test for Myanmar code points.
		Assert.Equal(font, PR_CodeConverter.DetectEncoding(text));
	}

	[Theory]
	[InlineData("2024", "၂၀၂၄")]
	[InlineData("ရက္ 15", "ရက္ ၁၅")]
	public void DigitsBecomeMyanmarNumerals(string text, string zawgyi)
	{
		// Only the ASCII digits are replaced; the space and the letters in the second case pass
		// through unchanged.
		Assert.Equal(zawgyi, GlobalVariables.ConvertToZawgyi(text));
	}

	[Theory]
	[InlineData("ကုလသမ္မဂ", "ကု", "လ", "သမ္မ", "ဂ")]
	[InlineData("ငလျင်ဒဏ်ကြောင့်", "င", "လျင်", "ဒဏ်", "ကြောင့်")]
	[InlineData("အင်္ဂလိပ်", "အင်္ဂ", "လိပ်")]
	public void ProcessTextTakesUnicodeOrZawgyiAndBreaksSyllables(string unicode, params string[] syllables)
	{
		string zawgyi = PR_CodeConverter.ConvertUnicodeToZawgyi(unicode);
		// The last argument turns syllable breaking on. The expectation joins each syllable,
		// processed alone, with U+200B, so breaking must match per-syllable processing exactly.
		string broken = MMText.processText(unicode, MMText.TEXT_UNICODE, false, true);
		Assert.Equal(string.Join("\u200B", syllables.Select(s => MMText.processText(s, MMText.TEXT_UNICODE, false, false))), broken);
		// Zawgyi input read with TEXT_ZAWGYI must give the same broken result as the Unicode
		// input.
		Assert.Equal(broken, MMText.processText(zawgyi, MMText.TEXT_ZAWGYI, false, true));
		// The one-argument overload must equal ShiftCodes of the broken text, and its output may
		// hold only U+200B or characters in U+E000 to U+E09F.
		Assert.Equal(MMText.ShiftCodes(broken), MMText.processText(unicode));
		Assert.All(MMText.processText(unicode), c => Assert.True(c == '\u200B' || (c >= '\uE000' && c <= '\uE09F')));
		Assert.Equal(unicode, MMText.ZG2UNI(zawgyi));
	}

	[Theory]
	[InlineData("သင်္ဂြိုဟ်", MMText.TEXT_UNICODE, "\u101E\u1085\u1002\u1065\u1033\u101F\u103A")] // kinzi with i: an XP kinzi, not replaced again
	[InlineData("ကန္႔", MMText.TEXT_ZAWGYI, "\u1000\u1014\u1037\u103A")] // na, asat and dot: one entry of the tables
	public void ProcessTextMapsEachZawgyiFormOnce(string text, int encoding, string xp)
	{
		// Breaking is off here, so the expected output holds no U+200B and shows each form mapped
		// a single time.
		Assert.Equal(xp, MMText.processText(text, encoding, false, false));
	}

	[Fact]
	public void UnicodeConverterDemoConvertsTheTypedTextAndEscapeGoesBack()
	{
		Game.Start("Main");
		Game.Do("tap btnUnicodeConverter", "type inputUnicode ကျောင်းသားများ စာဖတ်နေကြသည်။", "tap btnConvert");
		// The converted text is written back into the same inputUnicode field, so the field is
		// read after btnConvert.
		string converted = Object.FindObjectOfType<UnicodeConverter>().inputUnicode.text;
		Assert.Equal("ေက်ာင္းသားမ်ား စာဖတ္ေနၾကသည္။", converted);
		Assert.Equal(Enc.Zawgyi, PR_CodeConverter.DetectEncoding(converted));
		Game.Do("key Escape");
		Assert.StartsWith("== Main ", Game.Screen());
		Assert.Equal(0, Game.Exceptions);
	}

	/// <summary>
	/// Looked up on each use, so it finds the keyboard in whatever scene is loaded.
	/// </summary>
	static Box_Keyboard Keyboard { get { return Object.FindObjectOfType<Box_Keyboard>(); } }

	[Fact]
	public void KeyboardTypesZawgyiAndEnglishIntoTheFieldAndEnterSubmitsIt()
	{
		Game.Start();
		// A bare input field built in code is enough as a target; Show binds the keyboard to it.
		UI_InputField target = new GameObject("Target", typeof(RectTransform)).AddComponent<UI_InputField>();
		Keyboard.Show(target);
		// The Zawgyi layer first; a shift holds for one key.
		Game.Do("tap Key11", "tap Shift", "tap Key12", "tap Key12", "tap Space", "tap Key01", "tap Delete");
		Assert.Equal("ဆၽႊတ ", Keyboard.inputText.text);

		// Language switches to the English layer. The shift again covers one key, giving "Q" then
		// "w", and the button then reads ENG.
		Game.Do("tap Language", "tap Shift", "tap Key11", "tap Key12");
		Assert.Equal("ဆၽႊတ Qw", Keyboard.inputText.text);
		Assert.Contains("button Language \"ENG\"", Game.Screen());

		// Enter copies the keyboard text into the target, clears inputText and hides the box.
		Game.Do("tap Enter");
		Assert.Equal("ဆၽႊတ Qw", target.Text);
		Assert.Equal("", Keyboard.inputText.text);
		Assert.DoesNotContain("Box_Keyboard", Game.Screen());
	}

	/// <summary>
	/// The UI_Text names this object as its listener and "OnTyped" as its submit message, so Enter
	/// is expected to reach this method.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public string Submitted;
		void OnTyped(string text) { Submitted = text; }
	}

	[Fact]
	public void KeyboardWritesIntoATextAsItIsTypedAndSubmitsItOnEnter()
	{
		Game.Start();
		GameObject go = new GameObject("Answer", typeof(RectTransform));
		go.AddComponent<Text>();
		UI_Text answer = go.AddComponent<UI_Text>();
		answer.listener = go;
		answer.submitMessage = "OnTyped";
		Receiver receiver = go.AddComponent<Receiver>();
		// The keyboard was open for an input field before.
		UI_InputField earlier = new GameObject("Earlier", typeof(RectTransform)).AddComponent<UI_InputField>();
		Keyboard.Show(earlier);
		Game.Do("tap Key11", "tap Enter");
		Keyboard.Show(answer);
		// A language change (Settings) leaves the letter keys their letters.
		Localisation.instance.ChangeLanguage(ELanguage.Myanmar);
		Game.Do("tap Key21", "tap Key17", "tap Key19");
		// The UI_Text already holds the typed text before Enter.
		Assert.Equal("ေကသ", answer.Text);
		Game.Do("tap Delete", "tap Space");
		Assert.Equal("ေက ", answer.Text);
		Game.Do("tap Enter");
		Assert.Equal("ေက ", receiver.Submitted);
		// The earlier field kept only its own text, so a new target does not write into the old
		// one.
		Assert.Equal("ဆ", earlier.Text);
		Assert.DoesNotContain("Box_Keyboard", Game.Screen());
	}
}
