/*
 * Drives the game through Game.Do commands (taps, typing, waits) and checks the text dump from
 * Game.Screen together with the static login state in PR_User, PR_Profile and FB. Each test first
 * calls StartAtLoginMenu, which logs Facebook out and restarts the game, so it begins from the
 * login menu whatever the previous test left behind. Phone login reads the OTP through Game.Otp
 * instead of receiving an SMS. Two tests change the server's stored user directly
 * (Game.GiveSubscriptions, Game.Users) and then tap Refresh, so the screen shows what the server
 * returned rather than local data.
 */
using System.Linq;
using AldaRex;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Issue 13: the login menu (Facebook, phone number and OTP), the profile and logout (jobs J18, J19).</summary>
public class AccountTests
{
	/// <summary>
	/// The 097 prefix makes the server store this number as ph_belverex, which the profile shows as
	/// txtPhNoBelverex and the Belverex test looks up.
	/// </summary>
	const string Phone = "09791234567";

	/// <summary>A new player on the main menu; Profile leads to the login menu while logged out.</summary>
	static void StartAtLoginMenu()
	{
		FB.LogOut();
		Game.Start();
		// Profile is tapped only when Game.Start did not already land on the login menu, so the
		// assertion holds on both paths.
		if (!Game.Screen().Contains("LoginMenu (menu)")) Game.Do("tap Profile");
		Assert.Contains("LoginMenu (menu)", Game.Screen());
	}

	static void LoginWithFacebook()
	{
		StartAtLoginMenu();
		Game.Do("tap Login with Facebook", "wait 1");
	}

	[Fact]
	public void FacebookLoginRegistersTheAccountAndBringsBackTheMainMenu()
	{
		LoginWithFacebook();

		string screen = Game.Screen();
		Assert.True(PR_User.LoggedIn);
		Assert.Contains("MainMenu (menu)", screen);
		Assert.DoesNotContain("LoginMenu (menu)", screen);
		Assert.Contains("txtName: Test Parent", screen);
		// the stand-in's Facebook profile was born on 01/15/1990 and has one friend and one invitable friend
		System.DateTime now = System.DateTime.UtcNow;
		// The age drops by one before 15 January of the current year: a run on 10 January of year
		// Y expects Y - 1991, a run on 20 January expects Y - 1990.
		Assert.Equal(now.Year - 1990 - (now < new System.DateTime(now.Year, 1, 15) ? 1 : 0), PR_User.User.age);
		Assert.Equal("100000000000102,", PR_Profile.FriendIDs);
		Assert.Equal("invitable-100000000000103,", PR_Profile.InvitableFriendIDs);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void CancelledFacebookLoginStaysOnTheLoginMenu()
	{
		StartAtLoginMenu();
		bool cancelled = false;
		System.Action<bool> onCancelled = v => cancelled = v;
		// The handler is removed in finally so that the static event does not keep this test's
		// lambda for later tests, even when the tap throws.
		PR_Events.onCancelledLogin += onCancelled;
		try
		{
			// Set just before the tap so that only this login attempt is cancelled.
			FB.CancelNextLogin = true;
			Game.Do("tap Login with Facebook");
		}
		finally
		{
			PR_Events.onCancelledLogin -= onCancelled;
		}

		Assert.True(cancelled);
		Assert.False(PR_User.LoggedIn);
		Assert.Contains("LoginMenu (menu)", Game.Screen());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PhoneLoginWithTheOtpFromTheServerShowsTheProfile(bool rightCode)
	{
		StartAtLoginMenu();
		Game.Do("tap Login with phone number");
		Menu_AccountKit kit = UnityEngine.Object.FindObjectOfType<Menu_AccountKit>();
		Game.Do("tap btnStart", "type inputPhoneNum " + Phone, "tap btnSubmitPhoneNumber");
		string otp = Game.Otp(Phone);
		Assert.NotNull(otp);
		// A wrong code is "00000", or "11111" when the real OTP happens to be "00000", so the
		// failing case never sends the right code.
		Game.Do("type inputOTP " + (rightCode ? otp : otp == "00000" ? "11111" : "00000"), "tap btnSubmitOTP");

		string screen = Game.Screen();
		Assert.Equal(rightCode, PR_User.LoggedIn);
		Assert.Equal(rightCode, screen.Contains("Box_MyProfileExtended (box)"));
		Assert.Equal(!rightCode, screen.Contains("Box_PhoneNumber (box)"));
		if (rightCode)
		{
			Assert.Contains("txtPhNoBelverex: " + Phone, screen);
			Assert.Contains("objVerifiedBelverex", screen);
			// Carriage returns are removed so that the "\n" in the expected text matches whatever
			// line endings Screen uses.
			Assert.Contains("PlayerInfo\n  text txtName: " + Phone, screen.Replace("\r", ""));
			Assert.Equal(Phone, kit.txtPhoneNumber.text);
		}
	}

	[Fact]
	public void ProfileShowsTheAccountRefreshesItAndLogoutOpensTheLoginMenu()
	{
		LoginWithFacebook();
		Game.Do("tap Profile");
		string screen = Game.Screen();
		Assert.Contains("Box_MyProfileExtended (box)", screen);
		Assert.Contains("txtEmail: test.parent@example.com", screen);
		Assert.Contains("txtGender: female", screen);
		Assert.Contains("txtFBID: " + FB.TestUserId, screen);
		Assert.Contains("txtVIP: " + Localisation.instance.GetText("ID_Expired"), screen);
		Assert.DoesNotContain("btnCancelBelverexSubscription", screen);

		// The server's user gets days left (test-only); Refresh shows them on the badge too.
		Game.GiveSubscriptions();
		// A stale local email makes the later check prove that Refresh reloaded the user from the
		// server.
		GlobalVariables.User.email = "stale@example.com";
		Game.Do("tap Refresh");
		screen = Game.Screen();
		Assert.Contains("txtEmail: test.parent@example.com", screen);
		Assert.DoesNotContain("txtVIP: " + Localisation.instance.GetText("ID_Expired"), screen);

		Game.Do("tap Logout");
		Assert.Contains("Box_Message (box)", Game.Screen());
		// While the confirmation box is open the player is still logged in; logout happens only
		// after OK.
		Assert.True(PR_User.LoggedIn);
		Game.Do("tap OK");

		screen = Game.Screen();
		Assert.False(PR_User.LoggedIn);
		Assert.Equal("", PR_Profile.User);
		Assert.False(FB.IsLoggedIn);
		Assert.Contains("LoginMenu (menu)", screen);
		Assert.DoesNotContain("Box_MyProfileExtended (box)", screen);
		Assert.Contains("txtName: GUEST", screen);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void CancelSubscriptionShowsOnlyWithABelverexSubscriptionAndAsksBeforeCallingTheServer()
	{
		StartAtLoginMenu();
		Game.Do("tap Login with phone number", "tap btnStart", "type inputPhoneNum " + Phone, "tap btnSubmitPhoneNumber");
		Game.Do("type inputOTP " + Game.Otp(Phone), "tap btnSubmitOTP");
		Assert.DoesNotContain("btnCancelBelverexSubscription", Game.Screen());

		// test-only: the server's user gets a Belverex subscription, as a paid one would give
		JObject user = Game.Users.Values.Last(u => (string)u["ph_belverex"] == Phone);
		// The server's stored object is edited in place, so the next Refresh reads this
		// subscription back.
		user["belverex_subscription"] = new JObject { ["productCode"] = "education_club", ["msisdn"] = Phone };
		Game.Do("tap Refresh", "tap btnCancelBelverexSubscription");
		Assert.Contains("Box_Message (box)", Game.Screen());
		// The subscription is still set while the question is shown, which proves the server is
		// not called before OK.
		Assert.NotEqual("", (string)user["belverex_subscription"]["productCode"]);

		Game.Do("tap OK");
		// After OK the server's subscription object is empty, so the cancel call reached it.
		Assert.False(user["belverex_subscription"].HasValues);
		Assert.DoesNotContain("btnCancelBelverexSubscription", Game.Screen());
		Assert.Equal(0, Game.Exceptions);
	}
}
