/*
 * Reads and bumps the server's click count for one advertisement and drives the More games box
 * through the game's screen. `Clicks` posts straight to the server's click endpoint with nothing
 * to add, so it reads the count without changing it. The first test compares that count before and
 * after a tap on the listed item. The second test points the game's host at an address and checks
 * that the error box shows. It restores the host before asserting, so the shared config is left as
 * it was.
 */
using System.Collections.Generic;
using System.Net.Http;
using AldaRex;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 14: More games lists the server's advertisements; a tap opens the store and counts the click (job J20).</summary>
public class MoreGamesTests
{
	/// <summary>
	/// Id of the advertisement whose click count is read and expected to rise by one.
	/// </summary>
	const string AdId = "65a000000000000000000501";

	/// <summary>The clicks the server has counted for the advertisement (adding none).</summary>
	static long Clicks()
	{
		using (HttpClient http = new HttpClient())
		{
			FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "_id", AdId }, { "count_to_add", "0" } });
			// Blocks on `.Result` for both the post and the body. The reply is expected to hold
			// the count under message.click_count.
			string reply = http.PostAsync(Game.Server.Address + "/advertisements/increase_click_count", form).Result.Content.ReadAsStringAsync().Result;
			return (long)JObject.Parse(reply)["message"]["click_count"];
		}
	}

	static void OpenMoreGames()
	{
		Game.Start();
		// After start the game may not be on the main menu, so one Back is tapped to reach it.
		if (!Game.Screen().Contains("MainMenu (menu)")) Game.Do("tap Back");
		Game.Do("tap More Games");
	}

	[Fact]
	public void MoreGamesListsTheAdvertisementsAndATapOpensTheStoreAndCountsTheClick()
	{
		OpenMoreGames();
		MoreGameItem item = Object.FindObjectOfType<MoreGameItem>();
		Assert.NotNull(item);
		Assert.NotEqual("", item.txtTitle.txtFont.text);
		Assert.NotEqual("", item.txtDescription.txtFont.text);
		Assert.Contains("MoreGameItem001", Game.Screen());

		// Read before the tap, so the test only needs the count to rise by exactly one and not to
		// start at any given value.
		long before = Clicks();
		Game.Do("tap MoreGameItem001");
		Assert.Equal("https://store.example/apps/counting-game/android", Application.LastOpenedURL);
		Assert.Equal(before + 1, Clicks());

		Game.Do("tap Back");
		string screen = Game.Screen();
		Assert.Contains("MainMenu (menu)", screen);
		Assert.DoesNotContain("Box_MoreGames (box)", screen);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void WithTheServerDownTheErrorBoxShows()
	{
		Game.Start();
		// The host is swapped before More Games is tapped, so the box's request fails to connect.
		string closed = Game.FreeAddress();
		string host = PR_Config.instance.Host;
		PR_Config.instance.Host = closed;
		try
		{
			if (!Game.Screen().Contains("MainMenu (menu)")) Game.Do("tap Back");
			Game.Do("tap More Games");
		}
		finally
		{
			// Restored in `finally`, because `PR_Config.instance` outlives this test and later
			// tests would otherwise reach the closed address.
			PR_Config.instance.Host = host;
		}

		string screen = Game.Screen();
		Assert.Contains("Box_Message (box)", screen);
		Assert.Contains("txtDescription: " + Localisation.instance.GetText("ID_ConnectionError"), screen);
		// The More games box stays open behind the message, with no item built in it.
		Assert.Contains("Box_MoreGames (box)", screen);
		Assert.Null(Object.FindObjectOfType<MoreGameItem>());
	}
}
