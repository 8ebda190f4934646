/*
 * Calls the game's server SDK directly inside the running game and checks that each reply parses
 * into its model. `Game.Call` runs a call with a callback and returns the reply. `First` and
 * `FirstTable` parse a list reply, require status 200, and return its first entry as the model
 * constructors expect it. `LogIn` must come first for the player and commerce calls. The last test
 * shows that a call made without it gets 401. The catalogue test looks up each list's first id and
 * fetches details for that same id, so it depends on list order.
 */
using System;
using System.Collections;
using System.Linq;
using AldaRex;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 19 (J31): the AldaRex SDK's public calls that no screen makes, called as a caller would
/// in the running game against the server stand-in, each reply parsed into its model.
/// </summary>
public class SdkTests
{
	/// <summary>
	/// Parses the reply as a JSON array and fails unless its status is 200. `First()` throws on an
	/// empty array, so an empty list fails the test rather than giving a null model.
	/// </summary>
	static JObject First(Action<Func<WWW, int>> call)
	{
		JArray list = PR_Resource.LoadJDataArray(Game.Call(call).text, out int code);
		Assert.Equal(200, code);
		return (JObject)list.First();
	}

	/// <summary>
	/// Same as `First`, but returns the `Hashtable` form that some models take. `list[0]` throws on
	/// an empty list.
	/// </summary>
	static Hashtable FirstTable(Action<Func<WWW, int>> call)
	{
		ArrayList list = PR_Resource.LoadDataArray(Game.Call(call).text, out int code);
		Assert.Equal(200, code);
		return (Hashtable)list[0];
	}

	static void LogIn()
	{
		// Each run logs in with a new GUID written as 32 hex digits without hyphens. The profile
		// JSON supplies the name that the sale record later reports as the buyer.
		Game.Call(cb => new PR_User().AuthenticateWithFacebook("kid@example.com", 7, Guid.NewGuid().ToString("N"), "{\"name\":\"Test Kid\"}", cb));
		Assert.True(PR_User.LoggedIn);
	}

	[Fact]
	public void CatalogueListsAndDetailsAreParsedIntoTheirModels()
	{
		Game.Start();

		PR_Content content = new PR_Content(First(cb => PR_Content.GetContents("", "", "myanmar", is_body_included: true, callbackFunction: cb)));
		Assert.Equal("letter-ka", content.slug);
		Assert.NotEqual("", content.localised_title);
		Assert.Single(content.bodies_mm);
		// The details call is made with the id taken from the list, and the id that comes back
		// must match, so both reply shapes parse to the same content.
		Assert.Equal(content.ID, new PR_Content(Game.One(cb => PR_Content.GetContentDetails(content.ID, cb))).ID);

		PR_Definition definition = new PR_Definition(First(cb => PR_Definition.GetDefinitions("", "", "", callbackFunction: cb)));
		Assert.NotEqual("", new PR_Definition(Game.One(cb => PR_Definition.GetDefinitionDetails(definition.ID, cb))).localised_description);
		PR_Formula formula = new PR_Formula(First(cb => PR_Formula.GetFormulas("", "", "", callbackFunction: cb)));
		Assert.Equal("consonant-plus-vowel", new PR_Formula(Game.One(cb => PR_Formula.GetFormulaDetails(formula.ID, cb))).slug);
		PR_ShortQuestion shortQuestion = new PR_ShortQuestion(First(cb => PR_ShortQuestion.GetShortQuestions("", "", "", is_body_included: true, callbackFunction: cb)));
		Assert.Equal("first-consonant", new PR_ShortQuestion(Game.One(cb => PR_ShortQuestion.GetShortQuestionDetails(shortQuestion.ID, cb))).slug);
		PR_Essay essay = new PR_Essay(First(cb => PR_Essay.GetEssays("", "", "", callbackFunction: cb)));
		Assert.Equal("my-family", new PR_Essay(Game.One(cb => PR_Essay.GetEssayDetails(essay.ID, cb))).slug);
		PR_Poem poem = new PR_Poem(First(cb => PR_Poem.GetPoems("", "", "", callbackFunction: cb)));
		Assert.NotEqual("", new PR_Poem(Game.One(cb => PR_Poem.GetPoemDetails(poem.ID, cb))).localised_subtitle);

		PR_Question question = new PR_Question(First(cb => PR_Question.GetQuestions("", "", "myanmar", callbackFunction: cb)));
		question = new PR_Question(Game.One(cb => PR_Question.GetQuestionDetails(question.ID, cb)));
		// Details, not the list entry, are parsed here, and possible answers come back as one
		// comma-separated string.
		Assert.Equal("က,ခ,ဂ", question.possible_answers);
		Assert.Equal("consonants", question.chapter.slug);
		PR_Chapter chapter = new PR_Chapter(First(cb => PR_Chapter.GetChapters("", "", "", callbackFunction: cb)));
		Assert.Equal(("consonants", true), (chapter.slug, chapter.localised_title != ""));
		Assert.Equal("chicken", new PR_Glossary(First(cb => PR_Glossary.Search("ကြက်", callbackFunction: cb))).definition);
		Assert.Equal("for-parents", new PR_Note(First(cb => PR_Note.GetNotes("updated_at", -1, 0, 10, cb))).slug);

		PR_AudioGroup group = new PR_AudioGroup(First(cb => PR_AudioGroup.GetAudioGroups(callbackFunction: cb)));
		Assert.Equal("Consonant songs", new PR_AudioGroup(Game.One(cb => PR_AudioGroup.GetAudioGroupDetails(group.ID, cb))).title);
		PR_AudioContent audio = new PR_AudioContent(First(cb => PR_AudioContent.GetAudioContents(callbackFunction: cb)));
		audio = new PR_AudioContent(Game.One(cb => PR_AudioContent.GetAudioContentDetails(audio.ID, cb)));
		// The audio content's group id must equal the id of the first group listed, so the two
		// lists agree.
		Assert.Equal((group.ID, "ka-song"), (audio.audio_group_id, audio.slug));

		PR_DownloadableContent sticker = new PR_DownloadableContent(First(cb => PR_DownloadableContent.GetContents("sticker", "updated_at", -1, 0, 10, cb)));
		Assert.EndsWith("/images/blank.png", sticker.content_url);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void PlayerCallsChangeThePlayerOnTheServerAndTheSavedProfile()
	{
		Game.Start();
		LogIn();
		string id = PR_Player.ID;

		Assert.Equal("MM", new PR_Player(Game.One(cb => PR_Player.GetPlayerInfo(id, cb))).country_code);
		Game.Call(cb => PR_Player.UpdateUserInfo("female", "Kiddo", cb));
		Assert.Equal("Kiddo", PR_Player.Player.nickname);
		// The player list is searched by my_id for the logged-in player; a `Contains` with a
		// predicate passes if any entry matches.
		Assert.Contains(PR_Resource.LoadJDataArray(Game.Call(cb => PR_Player.GetPlayers(0, 100, cb)).text, out _), p => new PR_Player((JObject)p).my_id == id);

		Game.Call(cb => PR_PlayerBase.AddCredits(100, "reward", "video", cb));
		Game.Call(cb => PR_PlayerBase.AddGems(5, "reward", "video", cb));
		Game.Call(cb => PR_PlayerBase.AddStringCustomDataField("badges", "first", cb));
		Game.Call(cb => PR_PlayerBase.AddCustomDataField("stars", 3, cb));
		Game.Call(cb => PR_PlayerBase.UpdateCustomDataField("level", 4, cb));
		PR_Player player = PR_Player.Player;
		// The totals equal the amounts just added, so they hold only for a player with no earlier
		// credits or gems.
		Assert.Equal(100, player.credits);
		Assert.Equal(5, player.gems);
		Assert.Equal("first", (string)player.custom_data["badges"][0]);
		Assert.Equal(3, (int)player.custom_data["stars"]);
		Assert.Equal(4, (int)player.custom_data["level"]);
		Game.Call(cb => PR_PlayerBase.RemoveStringCustomDataField("badges", "first", cb));
		// Removing the only string from "badges" leaves an empty array, not a missing key.
		Assert.Empty(PR_Player.Player.custom_data["badges"]);

		// The server's reported difference from local time must lie within a minute either way.
		Assert.InRange((long)Game.One(cb => PR_PlayerBase.GetServerTimeStamp(cb))["difference"], -60, 60);

		// The achievement config reply lists exactly two entries.
		Assert.Equal(2, PR_Resource.LoadDataArray(Game.Call(cb => new PR_Achievement().GetConfig(cb)).text, out _).Count);
		Game.Call(cb => new PR_Achievement().Create("65a000000000000000000901", cb));
		Assert.Equal("first_reading", new PR_Achievement(FirstTable(cb => new PR_Achievement().Get(cb))).type);

		string sticker = new PR_DownloadableContent(First(cb => PR_DownloadableContent.GetContents("sticker", "updated_at", -1, 0, 10, cb))).ID;
		Game.Call(cb => PR_DownloadableContent.AddToCollection(sticker, cb));
		// After the sticker is added, it is the first entry of the player's own list. After
		// removal, that list is empty.
		Assert.Equal(sticker, new PR_DownloadableContent(First(cb => PR_DownloadableContent.MyContents("sticker", "updated_at", -1, 0, 10, cb))).ID);
		Game.Call(cb => PR_DownloadableContent.RemoveFromCollection(sticker, cb));
		Assert.Empty(PR_Resource.LoadJDataArray(Game.Call(cb => PR_DownloadableContent.MyContents("sticker", "updated_at", -1, 0, 10, cb)).text, out _));

		// The combination reply carries the player under "player", and it must be the one logged
		// in.
		Assert.Equal(id, new PR_Player(PR_Utility.ParseHashtable(Game.One(cb => PR_Combinations.CheckApplication(24, 1, 24, "mm", cb)), "player")).my_id);
		Assert.Equal("weekly-stars", (string)First(cb => PR_Combinations.GetAllLeaderboards("mm", cb))["slug"]);

		Game.Call(cb => new PR_Feedback().GiveFeedback("We like the poems", cb));
		Assert.Equal("We like the poems", new PR_Feedback(FirstTable(cb => new PR_Feedback().Get(cb))).message);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void CommerceRecordsAreParsedAndBillingStaysRefused()
	{
		Game.Start();
		LogIn();

		Game.Call(cb => PR_PlayerBase.AddCredits(50, "reward", "video", cb));
		PR_Transaction transaction = new PR_Transaction(FirstTable(cb => new PR_Transaction().GetTransactions(cb)));
		// The first transaction is the 50-credit reward just added, so its balance is also 50.
		Assert.Equal(("reward", "video", 50, 50), (transaction.iap_id, transaction.game_type, transaction.amount, transaction.balance));

		// The purchase item is built through `PR_IAP` and serialised with `toJSON`, so the sale
		// record receives the JSON the model itself writes.
		string item = new PR_IAP(JObject.Parse("{\"sku\":\"education_club_30\",\"iap_type\":\"subscription\",\"credits\":30}")).toJSON();
		PR_Sale sale = new PR_Sale(PR_Resource.LoadData(Game.Call(cb => PR_Sale.AddSaleRecord(item, "google_play", "android", cb)).text, out int code));
		Assert.Equal(200, code);
		Assert.Equal(("education_club_30", 30, "google_play", "Test Kid"), (sale.iap.sku, sale.iap.credits, sale.source, sale.bought_player.name));
		Assert.Equal(200, PR_Resource.GetStatusCode(Game.Call(cb => PR_Sale.AddAttemptedSaleRecord(item, "kbzpay", "wallet", cb)).text));

		// Activating or revoking codes is refused with 403. Buying codes or extending the
		// subscription is refused with 402. Afterwards the education club is still expired, so
		// none of these calls changed the user.
		Assert.Equal(403, PR_Resource.GetStatusCode(Game.Call(cb => PR_UnlockCode.Activate("FREE-CODE", cb)).text));
		Assert.Equal(403, PR_Resource.GetStatusCode(Game.Call(cb => PR_UnlockCode.Revoke("FREE-CODE", cb)).text));
		Assert.Equal(402, PR_Resource.GetStatusCode(Game.Call(cb => PR_UnlockCode.Buy("shop-1", 1, cb)).text));
		Assert.Equal(402, PR_Resource.GetStatusCode(Game.Call(cb => PR_PlayerBase.ExtendSubscriptionDays(30, "hiypay", "mpt", cb)).text));
		Assert.True(PR_User.User.HasEducationClubExpired());
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void SettingsAndConfigurationAreKeptUnderTheirOwnKeys()
	{
		Game.Start();
		// Both saved keys are blanked first, so the asserts below pass only if these calls wrote
		// them again.
		PR_Profile.Configuration = "";
		PR_Profile.ConfigGlobalSettings = "";

		PR_Configuration.GetConfiguration();
		PR_Setting.GetSettings();
		// The two calls take no callback, so half a second of engine time lets their replies
		// arrive and be saved.
		Game.Do("wait 0.5");
		Assert.Equal(500, (int)JObject.Parse(PR_Profile.Configuration)["bonus_credits"]);
		Assert.Equal("09790000010", (string)JObject.Parse(PR_Profile.ConfigGlobalSettings)["customer_service_numbers"][1]);

		PR_Configuration configuration = new PR_Configuration(PR_Resource.LoadData(Game.Call(cb => PR_Configuration.GetConfiguration("config_type_01", cb)).text, out _));
		// The telecom payments are an array inside the configuration's data, and the first entry
		// is parsed.
		PR_Telecom telecom = new PR_Telecom((Hashtable)PR_Utility.ParseArrayList(configuration.data, "telecom_payments")[0]);
		Assert.Equal("belverex_subscription", telecom.type);
		Assert.Equal("global-settings", new PR_Setting(PR_Resource.LoadData(Game.Call(cb => PR_Setting.GetSettings("global-settings", cb)).text, out _)).slug);
	}

	[Fact]
	public void TheSignedAppInfoDoesNotCarryTheSecretThatSignsIt()
	{
		Game.Start();
		Hashtable headers = new Hashtable();
		PR_Resource.AddJWTAppInfo(ref headers);
		// The header holds a JWT. Its middle segment, split on dots, is the base64url-encoded
		// claims JSON, which is decoded here to read the claims.
		string claims = System.Text.Encoding.UTF8.GetString(new JWT.JwtBase64UrlEncoder().Decode(((string)headers["app_info"]).Split('.')[1]));

		Assert.Contains("app_key", claims);
		Assert.DoesNotContain(PR_Config.SecretCode, claims);
	}

	[Fact]
	public void ANon200ReplyIsShownAndLeavesThePlayerUnchanged()
	{
		Game.Start();

		WWW reply = Game.Call(cb => PR_PlayerBase.AddCredits(10, "reward", "video", cb));
		Assert.Equal(401, PR_Resource.GetStatusCode(reply.text));
		// With no login, the call returns 401, the saved player stays empty, and the error text is
		// shown on screen.
		Assert.Equal("", PR_Profile.Player);
		Assert.Contains("Not logged in", Game.Screen());
	}
}
