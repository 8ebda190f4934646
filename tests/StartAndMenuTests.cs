using System;
using AldaRex;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Issue 9, jobs J1-J5: start, sign-in, main menu, update check, paywall.</summary>
public class StartAndMenuTests
{
	static string Text(string id) { return Localisation.instance.GetText(id); }

	[Fact]
	public void SplashResetsAFirstRunOnlyAndLoadsTheMenu()
	{
		Game.Start();

		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		string firstRun = PlayerProfile.LifeStartTime;
		Assert.NotEqual("", firstRun);
		Assert.Equal(0, Game.Exceptions);

		Game.Restart();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(firstRun, PlayerProfile.LifeStartTime);
	}

	/// <summary>Not authorised (401): a new device, or a session the server no longer knows, which is logged out here.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AnUnknownPlayerIsLoggedOutAndGetsTheLoginMenu(bool staleSession)
	{
		Game.Start();
		if (staleSession)
		{
			Game.Do("tap btnFacebook");
			PR_Profile.AccessToken = "forgotten-by-the-server";
			Game.Restart();
		}

		string screen = Game.Screen();
		Assert.Contains("LoginMenu (menu)", screen);
		Assert.DoesNotContain("MainMenu (menu)", screen);
		Assert.Contains("txtName: GUEST", screen);
		Assert.False(PR_User.LoggedIn);
	}

	/// <summary>Authorised (200) when the game is opened again: welcome, badge, main menu with its update check; the subscription decides the badge and the nag on the second visit.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AKnownPlayerIsWelcomedAndTheSubscriptionDecidesTheNag(bool paid)
	{
		Game.Start();
		Game.Do("tap btnFacebook");
		if (paid) ServerUser()["subscriptions"]["education_club"] = new JObject { ["club_slug"] = "education_club", ["expiry_date"] = DateTime.UtcNow.AddDays(30).ToString("o") };
		Game.Restart();

		string screen = Game.Screen();
		Assert.Contains("txtStatus: Welcome Test Parent", screen);
		Assert.Contains("MainMenu (menu)", screen);
		Assert.DoesNotContain("LoginMenu (menu)", screen);
		Assert.Contains("txtName: Test Parent", screen);
		Assert.Equal(!paid, screen.Contains("txtVIP: " + Text("ID_Expired")));
		Assert.DoesNotContain("Box_FullVersion", screen);
		Assert.Contains("Box_Download (box)", screen);	// the first visit's update check (the server has a newer bundle)

		Game.Do("tap Box_Download/btnBack", "tap btnReadings", "tap ReadingsSelectionMenu/btnBack", "wait 1");
		screen = Game.Screen();
		Assert.DoesNotContain("Box_SSOLogin", screen);
		Assert.Equal(!paid, screen.Contains("Box_FullVersion (box)"));
		if (!paid)
		{
			Game.Do("tap Box_FullVersion/btnEnter");
			Assert.Contains("Box_PaymentProviders (box)", Game.Screen());
		}
	}

	/// <summary>The server stand-in's record of the test account that the Facebook sign-in stand-in uses.</summary>
	static JObject ServerUser()
	{
		string fbId = PR_User.User.fb_id;
		foreach (JObject u in Game.Users.Values) if ((string)u["fb_id"] == fbId) return u;
		throw new Exception("no user with fb_id " + fbId);
	}

	[Fact]
	public void EachMainMenuButtonOpensItsScreen()
	{
		Game.Start();
		Game.ToMainMenu();
		Game.Do("tap Later");

		foreach (var (button, opens, back) in new[] {
			("btnReadings", "ReadingsSelectionMenu (menu)", "ReadingsSelectionMenu/btnBack"),
			("btnPoems", "PracticesSelectionMenu (menu)", "PracticesSelectionMenu/btnBack"),
			("btnMinigames", "MinigamesSelectionMenu (menu)", "MinigamesSelectionMenu/btnBack"),
			("btnSettings", "SettingsMenu (menu)", "SettingsMenu/btnBack"),
			("btnMoreGames", "Box_MoreGames (box)", "Box_MoreGames/btnBack"),
			("btnProfile", "LoginMenu (menu)", "LoginMenu/btnBack"),
			("btnBuy", "LoginMenu (menu)", "LoginMenu/btnBack") })
		{
			Game.Do("tap MainMenu/" + button);
			string screen = Game.Screen();
			Assert.Contains(opens, screen);
			Assert.DoesNotContain("MainMenu (menu)", screen);
			Game.Do("tap " + back, "wait 1");
			if (Game.Screen().Contains("Box_FullVersion (box)")) Game.Do("tap Box_FullVersion/btnBack");
			Assert.Contains("MainMenu (menu)", Game.Screen());
		}
		Assert.Equal(0, Game.Exceptions);
	}

	/// <summary>A menu type with no screen (ChatMenu; HUDMenu in a game scene) opens nothing: the shown menu stays, no exception.</summary>
	[Fact]
	public void AMenuTypeWithNoScreenLeavesTheShownMenu()
	{
		Game.Start();
		Game.ToMainMenu();
		Game.Do("tap Later");
		Assert.Null(MainMenuManager.instance.CreateBox(MenuType.ChatMenu));
		Assert.Contains("MainMenu (menu)", Game.Screen());
		Game.Do("tap Readings", "tap ContentButton(Clone)#1");
		Assert.Null(IngameMenuManager.instance.CreateBox(IngameMenuType.HUDMenu));
		Assert.Contains("HUDLessonsMenu (menu)", Game.Screen());
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void EscapeAsksToQuitCancelStaysOkQuits()
	{
		Game.Start();
		Game.ToMainMenu();
		Game.Do("tap Later", "key Escape");

		string screen = Game.Screen();
		Assert.Contains("txtDescription: " + Text("ID_QuitMessage"), screen);
		Assert.DoesNotContain("Box_PaymentProviders", screen);
		Assert.DoesNotContain("Box_FullVersion", screen);

		Game.Do("tap Box_Message/btnBack");
		Assert.False(EngineLoop.QuitRequested);
		Assert.DoesNotContain("Box_Message", Game.Screen());

		Game.Do("key Escape", "tap Box_Message/btnEnter");
		Assert.True(EngineLoop.QuitRequested);
	}

	/// <summary>The server's bundle code (1) against the app's: newer shows Box_Download, whose button opens the store.</summary>
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void TheUpdateCheckShowsTheDownloadBoxForANewerBundle(int appBundle, bool newer)
	{
		Game.Start();
		PR_Config.instance.curBundleVersion = appBundle;
		Game.ToMainMenu();

		Assert.Equal(newer, Game.Screen().Contains("Box_Download (box)"));
		if (newer)
		{
			System.IO.TextWriter console = Console.Out;
			System.IO.StringWriter printed = new System.IO.StringWriter();
			Console.SetOut(printed);
			try { Game.Do("tap Box_Download/btnEnter"); }
			finally { Console.SetOut(console); }
			Assert.Contains("OpenURL: " + Config_Links.GetStoreLink(), printed.ToString());
			Assert.DoesNotContain("Box_Download", Game.Screen());
		}
	}

	/// <summary>Logged out, expired: no nag on the first visit, Box_FullVersion on the next; Buy leads to the login menu.</summary>
	[Fact]
	public void TheFullVersionBoxNagsAfterTheFirstVisitAndLeadsALoggedOutPlayerToLogin()
	{
		Game.Start();
		Game.ToMainMenu();
		Game.Do("tap Later", "wait 1");
		Assert.DoesNotContain("Box_FullVersion", Game.Screen());

		Game.Do("tap btnPoems", "tap PracticesSelectionMenu/btnBack", "wait 1");
		Assert.Contains("Box_FullVersion (box)", Game.Screen());

		Game.Do("tap Box_FullVersion/btnEnter");
		string screen = Game.Screen();
		Assert.Contains("LoginMenu (menu)", screen);
		Assert.DoesNotContain("MainMenu (menu)", screen);
	}
}
