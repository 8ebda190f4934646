/*
 * Checks the settings menu, sound muting, language switching, and the font components that show
 * localised text. Localisation is shared for the whole run, so `Dispose` resets the language after
 * each test. Each other test starts the game itself. Some tests drive the menus with taps and
 * check saved settings and what is shown. Others build labels in code and call their setters
 * directly. The language test edits the server's user records before logging in, so the account
 * shows as expired.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 12: settings and credits (J17), language and fonts (J28).</summary>
public class SettingsAndLanguageTests : IDisposable
{
	// Localisation is one for the whole run: every test leaves it in the default language.
	public void Dispose() { Localisation.instance.ChangeLanguage(ELanguage.Myanmar); }

	/// <summary>
	/// The sound manager's own `AudioSource`, which plays the music and whose `mute` follows the
	/// music setting.
	/// </summary>
	static AudioSource Music { get { return SoundManager.instance.GetComponent<AudioSource>(); } }

	[Fact]
	public void MusicAndSoundTogglesMuteWhatTheSoundManagerPlays()
	{
		Game.Start();
		Game.ToMainMenu();
		Game.Do("tap btnSettings", "tap btnMusic", "tap btnSFX");
		Assert.True(PlayerProfile.MuteMusic);
		Assert.True(PlayerProfile.MuteSFX);
		Assert.True(Music.mute);
		// While sound effects are muted, `PlaySFX` returns null instead of a source.
		Assert.Null(SoundManager.instance.PlaySFX(SFXType.SFX_WinA, Vector3.zero));

		Game.Do("tap btnMusic");
		Assert.False(PlayerProfile.MuteMusic);
		Assert.False(Music.mute);

		// The menu scene built again shows the saved choices, and a tap changes them from there.
		EngineLoop.LoadScene("Menu");
		EngineLoop.Run(3);
		Game.ToMainMenu();
		Game.Do("tap btnSettings");
		Assert.Contains("toggle btnMusic \"Music [on]\"", Game.Screen());
		Assert.Contains("toggle btnSFX \"SFX [off]\"", Game.Screen());
		Game.Do("tap btnSFX");
		Assert.False(PlayerProfile.MuteSFX);
		Assert.NotNull(SoundManager.instance.PlaySFX(SFXType.SFX_WinA, Vector3.zero));

		// A clip of its own (a button's or a box's) goes back to the pool once it has played.
		AudioSource clip = SoundManager.instance.PlayAudioClip(Resources.Load<AudioClip>("Sounds/Click"), Vector3.zero);
		// Two seconds of engine time pass before the pooled source is expected to be inactive
		// again.
		EngineLoop.Run(2f);
		Assert.False(clip.gameObject.activeSelf);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void SettingsOpenLinksShowVersionUpdateConfigurationsAndReachCredits()
	{
		Game.Start();
		Game.ToMainMenu();
		Game.Do("tap btnSettings");
		Assert.Contains("text txtVersion: ဗားရွင္း 1.0", Game.Screen());

		// Each settings button must open its configured link. The rate button uses whatever link
		// `GetStoreLink` returns.
		foreach ((string button, string url) in new[] { ("btnFacebook", Config_Links.CompanyFBFanPage), ("btnTwitter", Config_Links.CompanyTwitterPage),
			("btnYoutube", Config_Links.CompanyYoutubePage), ("btnRate", Config_Links.GetStoreLink()) })
		{
			Game.Do("tap SettingsMenu/" + button);
			Assert.Equal(url, Application.LastOpenedURL);
		}

		// The configs are emptied first, so the bonus_credits value can only come from the update
		// that the button makes.
		MyConfigurationsManager.instance.configs = new JObject();
		Game.Do("tap btnUpdateConfig", "wait 1");
		Assert.Equal(500, (int)MyConfigurationsManager.instance.configs["bonus_credits"]);

		Game.Do("tap btnCredits");
		Assert.Contains("CreditsMenu (menu)", Game.Screen());
		Assert.DoesNotContain("SettingsMenu (menu)", Game.Screen());
		Game.Do("tap CreditsMenu/btnBack");
		Assert.Contains("SettingsMenu (menu)", Game.Screen());
		Game.Do("tap SettingsMenu/btnBack");
		Assert.Contains("MainMenu (menu)", Game.Screen());
		Assert.DoesNotContain("SettingsMenu (menu)", Game.Screen());
	}

	[Fact]
	public void LanguageSwitchChangesTextsAndFontsAlreadyOnScreen()
	{
		Game.Start();
		// The server stand-in serves the whole run: the Facebook test account starts unpaid here.
		var users = Game.Users;
		// Written under the dictionary's lock, since other code may access it at the same time.
		// Emptying every user's subscriptions makes the VIP line show the expired text after
		// login.
		lock (users) foreach (JObject user in users.Values) user["subscriptions"] = new JObject();
		Game.Do("tap LoginMenu/btnFacebook", "wait 2", "tap btnSettings");
		Assert.Contains("toggle btnMyanmar \"Myanmar [on]\"", Game.Screen());
		Assert.Contains("text txtVIP: သက္တမ္းကုန္ၿပီ", Game.Screen());
		// One label is kept and checked after each switch, so the test proves that text already on
		// screen changes font, not only text built later.
		Text label = UnityEngine.Object.FindObjectOfType<SettingsMenu>().btnCredits.txtFont;
		Assert.Equal("Zawgyi-One", label.font.name);

		Game.Do("tap btnEnglish");
		Assert.Contains("text txtVIP: Expired", Game.Screen());
		Assert.Equal("Unicode", label.font.name);
		Assert.Equal("English", PlayerProfile.Language);

		Game.Do("tap btnMyanmar");
		Assert.Contains("text txtVIP: သက္တမ္းကုန္ၿပီ", Game.Screen());
		Assert.Equal("Zawgyi-One", label.font.name);
		Assert.Equal("Myanmar", PlayerProfile.Language);
	}

	[Theory]
	[InlineData("ID_Expired", ELanguage.English, "Expired")]
	[InlineData("ID_Expired", ELanguage.Unicode, "Expired")]
	[InlineData("ID_Expired", ELanguage.Myanmar_Zawgyi, "သက္တမ္းကုန္ၿပီ")]
	[InlineData("Readings", ELanguage.Myanmar, "Readings")]
	public void LocalisationGivesTheLanguagesTextOrTheIdItself(string id, ELanguage language, string text)
	{
		// Unicode gives the English text for this id. An id with no entry, here "Readings", comes
		// back unchanged.
		Assert.Equal(text, Localisation.instance.GetText(id, language));
	}

	[Theory]
	[InlineData(ELanguage.Myanmar, "Level ၁၂")]
	[InlineData(ELanguage.English, "Level 12")]
	public void NumbersAreMyanmarDigitsOnlyInMyanmar(ELanguage language, string shown)
	{
		Game.Start();
		Localisation.instance.ChangeLanguage(language);
		FontSelector text = UnityEngine.Object.FindObjectOfType<SettingsMenu>().txtVersion;
		// With the third argument set, the digits 12 are shown as Myanmar digits only when the
		// language is Myanmar.
		text.SetText("Level 12", false, true);
		Assert.Equal(shown, text.Text);
	}

	[Fact]
	public void ShadowAndOutlineColoursLeaveTheTextColour()
	{
		Game.Start();
		FontSelector text = UnityEngine.Object.FindObjectOfType<SettingsMenu>().txtVersion;
		text.SetColor(Color.white);
		text.SetShadowColor(Color.cyan);
		text.SetOutlineColor(new Color(0f, 0f, 0f, 1f));
		// Setting the shadow and outline colours must leave the text's own colour white.
		Assert.Equal(Color.white, text.txtFont.color);
	}

	static EasyFontTextMesh Mesh(GameObject parent, string name)
	{
		// Each mesh is a child of the given object, so it is built and activated along with its
		// parent.
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go.AddComponent<EasyFontTextMesh>();
	}

	[Fact]
	public void EasyFontLabelsWriteAndReadTheMeshTheyShow()
	{
		Game.Start();
		// Built as a scene loads them: the inspector's fields are set before Awake.
		GameObject go = new GameObject("Label");
		// Both objects stay inactive until all fields are set. In Unity, `Awake` on a component
		// added to an inactive object waits until the object is activated.
		go.SetActive(false);
		go.AddComponent<Text>();
		FontSelector_EasyFont label = go.AddComponent<FontSelector_EasyFont>();
		label.txtUnicode = Mesh(go, "txtUnicode");
		label.txtMM = Mesh(go, "txtMM");
		GameObject group = new GameObject("Texts");
		group.SetActive(false);
		FontSelectors_EasyFont texts = group.AddComponent<FontSelectors_EasyFont>();
		texts.bLocalise = false;
		// The second slot of each array is null, so activation must skip empty slots. With
		// `bLocalise` off, the id "Hello" is shown as is.
		texts.MyanmarFonts = new[] { Mesh(group, "MM"), null };
		texts.UnicodeFonts = new[] { Mesh(group, "Unicode"), null };
		texts.txtIDs = new[] { "Hello" };
		go.SetActive(true);
		group.SetActive(true);
		Assert.Equal("Hello", texts.MyanmarFonts[0].Text);

		label.SetText(ELanguage.English, "Hello", false);
		// English makes the Unicode mesh active, and `Text` reads back what the shown mesh holds.
		Assert.True(label.txtUnicode.gameObject.activeSelf);
		Assert.Equal("Hello", label.Text);
		label.SetText(ELanguage.Myanmar, "ေက", false);
		Assert.Equal("ေက", label.Text);
		Assert.Equal(0, Game.Exceptions);
	}
}
