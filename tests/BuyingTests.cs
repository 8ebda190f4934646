/*
 * Drives buying from the main menu through the payment providers list. Every path must end with
 * the education club still expired, no congratulations shown and no script exceptions. Helpers
 * read the host's screen text and count the requests in Game.Log by path. Some tests swap
 * PR_Config.instance.Host or WebHosts.Server for a one-shot local HttpListener to feed the game a
 * chosen reply, and put the address back in a finally block.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using AldaRex;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

/// <summary>Issue 15, jobs J21-J24: buying. Every payment ends at the billing stand-in, which answers unpaid.</summary>
public class BuyingTests
{
	/// <summary>A new player logs in with Facebook and taps Buy on the main menu: the payment providers open.</summary>
	static void LogInAndBuy(Action settings = null)
	{
		Game.Start();
		// settings runs after Game.Start, so it changes the fresh game's config before the buy
		// flow reads it.
		settings?.Invoke();
		if (!Game.Screen().Contains("btnFacebook")) Game.Do("tap MainMenu/btnBuy");
		Game.Do("tap btnFacebook", "wait 1");
		Assert.True(PR_User.LoggedIn);
		// After sign-in the game may show the login menu or the full-version box. Each is closed
		// if present, so the last Buy tap starts from the main menu.
		if (Game.Screen().Contains("LoginMenu")) Game.Do("tap LoginMenu/btnBack", "wait 1");
		if (Game.Screen().Contains("Box_FullVersion")) Game.Do("tap Box_FullVersion/btnBack");
		Game.Do("tap MainMenu/btnBuy");
	}

	/// <summary>How many requests to this path the game sent.</summary>
	static int Requests(string path) { lock (Game.Log) return Game.Log.Count(l => l.Contains(path)); }

	/// <summary>
	/// Matching the name with its " (box)" suffix finds only the line the screen prints for a shown
	/// box.
	/// </summary>
	static bool Shown(string box) { return Game.Screen().Contains(box + " (box)"); }

	static int Providers() { return Game.Screen().Split('\n').Count(l => l.Contains("button ProviderItem")); }

	static bool Busy() { return Box_BusyIndicator.instance.GetComponent<CanvasGroup>().blocksRaycasts; }

	static void AssertUnpaid()
	{
		Assert.True(PR_User.User.HasEducationClubExpired());
		Assert.DoesNotContain("ID_Congratulations", Game.Screen());
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void BelverexSubscriptionVerifiesThePhoneAndIsAnsweredUnpaid()
	{
		LogInAndBuy();
		Assert.Equal(7, Providers());
		// The first telecom payment's icon must already be in the image cache once the providers
		// list is up.
		string icon = new PR_Telecom((JObject)MyConfigurationsManager.instance.GetTelcomPayments()[0]).icon_url;
		Assert.True(System.IO.File.Exists(PR_CacheManager.GetLocalURL(icon)));
		Game.Do("tap ProviderItem001", "tap Box_SubscriptionRules/btnConfirm", "type inputPhoneNum 0971234567", "tap btnSubmitPhoneNumber");
		string otp = Game.Otp("0971234567");
		Assert.NotNull(otp);
		Assert.False(Busy());

		// This picks a code that always differs from the real OTP: 10001 if the OTP is 10000,
		// otherwise 10000. The wrong code must be refused before any subscribe request is sent.
		Game.Do("type inputOTP " + (otp == "10000" ? "10001" : "10000"), "tap btnSubmitOTP");
		Assert.Equal("Wrong code", Box_Toast.instance.txtMessage.strID);
		Assert.Equal(0, Requests("/belverex/subscribe"));

		Game.Do("type inputOTP " + otp, "tap btnSubmitOTP", "wait 4");
		Assert.Equal(1, Requests("/belverex/subscribe"));
		Assert.True(Shown("Box_PhoneNumber"));
		Assert.Equal("0971234567", Box_PhoneNumber.instance.inputPhoneNum.text);
		AssertUnpaid();

		// The number is stored now: the next Belverex purchase confirms it again, then asks for the subscription.
		Game.Do("tap Box_PhoneNumber/btnBack", "tap MainMenu/btnBuy", "tap ProviderItem001", "tap Box_SubscriptionRules/btnConfirm");
		Assert.True(Shown("Box_PhoneNumber"));
		Assert.False(Shown("Box_BelverexPayment"));
		Game.Do("tap btnSubmitPhoneNumber");
		Game.Do("type inputOTP " + Game.Otp("0971234567"), "tap btnSubmitOTP", "wait 4");
		Assert.Equal(2, Requests("/belverex/subscribe"));
		Assert.False(Shown("Box_MyProfile"));
		AssertUnpaid();
	}

	[Theory]
	[InlineData("0971234", "ID_InvalidPhoneNum")]
	[InlineData("0991234567", "ID_PhoneNumNeedsToStartWith097")]
	[InlineData("09712345678901234", "Invalid phone number")]
	public void BelverexPhoneNumberIsRefused(string number, string message)
	{
		LogInAndBuy();
		Game.Do("tap ProviderItem001", "tap Box_SubscriptionRules/btnConfirm", "type inputPhoneNum " + number, "tap btnSubmitPhoneNumber");
		Assert.Equal(message, Box_Toast.instance.txtMessage.strID);
		Assert.Null(Game.Otp(number));
		Assert.False(Busy());
		string reEnter = Box_BelverexPayment.instance.bnReEnterPhoneNumber.strID;
		// Fails only when the re-enter button holds an ID_ key that GetText returns unchanged,
		// meaning it has no localised text. The key is used as the assert message.
		Assert.False(reEnter.StartsWith("ID_") && Localisation.instance.GetText(reEnter) == reEnter, reEnter);
	}

	[Theory]
	[InlineData("th", false, 0)]
	[InlineData("th", true, 7)]
	public void ProvidersAreFilteredByTheNetworkCountryUnlessTestPayments(string country, bool testPayments, int count)
	{
		string locale = null;
		bool test = false;
		try
		{
			LogInAndBuy(() =>
			{
				// The old values are saved inside the callback, after Game.Start has made the
				// fresh config. If the callback never ran, locale stays null and the finally
				// restores nothing.
				locale = PR_Config.instance.locale;
				test = PR_Config.instance.bTestPayments;
				PR_Config.instance.locale = country;
				PR_Config.instance.bTestPayments = testPayments;
			});
			Assert.Equal(count, Providers());
		}
		finally
		{
			if (locale != null)
			{
				PR_Config.instance.locale = locale;
				PR_Config.instance.bTestPayments = test;
			}
		}
	}

	[Theory]
	[InlineData("btnOoredooBill")]
	[InlineData("btnBelverexBill")]
	[InlineData("btnMPTBill")]
	public void ShopPhoneBillWaitsForTheSmsAndIsAnsweredUnpaid(string bill)
	{
		LogInAndBuy();
		Game.Do("tap ProviderItem002", "tap ShopItem001");
		Assert.Equal("education_club_30", GlobalVariables.curIAP.sku);
		Assert.True(Shown("Box_PaymentMode"));
		// Player refreshes are counted before the bill is chosen. Exactly one more must follow the
		// ten-second wait, and by then the waiting box has closed.
		int refreshes = Requests("/player?");
		Game.Do("tap " + bill);
		Assert.Equal(1, Requests("/payment/phone_bill/start"));
		Assert.True(Shown("Box_WaitingSMS"));
		Game.Do("wait 10");
		Assert.Equal(refreshes + 1, Requests("/player?"));
		Assert.False(Shown("Box_WaitingSMS"));
		AssertUnpaid();
	}

	[Theory]
	[InlineData("ProviderItem003", "Box_Easypoint")]
	[InlineData("ProviderItem004", "Box_KBZPay")]
	[InlineData("ProviderItem005", "Box_CBPay")]
	[InlineData("ProviderItem006", "Box_WavePay")]
	public void ManualPaymentShowsTheCustomerServiceNumbers(string provider, string box)
	{
		LogInAndBuy();
		Game.Do("tap " + provider);
		Assert.True(Shown(box));
		// Showing the customer service box fills its buttons. Their third and fourth entries must
		// match the two call buttons printed right under the payment box's heading line.
		Box_CustomerService.instance.Show();
		UI_Button[] service = Box_CustomerService.instance.btnCustomerServices;
		Assert.Contains(box + " (box)\n  button btnCallPhone001 \"" + service[2].strID + "\"\n  button btnCallPhone002 \"" + service[3].strID + "\"", Game.Screen());
		Game.Do("tap " + box + "/btnCallPhone001", "tap " + box + "/btnFBMessenger");
		Assert.Equal("fb://messaging/" + MyConfigurationsManager.instance.GetCustomerServiceNumbers()[0], Application.LastOpenedURL);
		Game.Do("tap " + box + "/btnBack");
		Assert.True(Shown("Box_PaymentProviders"));
		Assert.Equal(0, Game.Exceptions);
	}

	/// <summary>A local listener at address that answers its first request with body.</summary>
	static HttpListener AnswerOnce(string address, string body)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(address + "/");
		listener.Start();
		// Only one BeginGetContext is issued, so only the first request gets the body. The
		// response keeps the default status 200, and the listener stops when the caller disposes
		// it.
		listener.BeginGetContext(r =>
		{
			HttpListenerResponse response = listener.EndGetContext(r).Response;
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}, null);
		return listener;
	}

	[Fact]
	public void EasypointsCodeIsAnsweredUnpaid()
	{
		LogInAndBuy();
		Game.Do("tap ProviderItem003", "type inputCode 1234567890123456", "tap btnRedeem");
		Assert.Equal(1, Requests("/easypoints/redeem"));
		Assert.Contains("payment not received (unpaid)", Game.Screen());
		AssertUnpaid();
	}

	[Fact]
	public void EasypointsCodeRefusedInA200ReplyShowsTheReason()
	{
		LogInAndBuy();
		Game.Do("tap ProviderItem003");
		string server = PR_Config.instance.Host, host = Game.FreeAddress();
		// The reply has code 200 but carries a refusal inside ConfirmRes. Its ResDesc text must
		// appear on screen and nothing may be granted.
		using (HttpListener listener = AnswerOnce(host, "{\"code\":200,\"message\":{\"ConfirmRes\":{\"ResCode\":\"14\",\"ResDesc\":\"Digital code already used\"}}}"))
		{
			try
			{
				// Only the redeem request goes to the listener. The host is put back before the
				// using block disposes the listener.
				PR_Config.instance.Host = host;
				Game.Do("type inputCode 1234567890123456", "tap btnRedeem");
			}
			finally { PR_Config.instance.Host = server; }
		}
		Assert.Contains("Digital code already used", Game.Screen());
		AssertUnpaid();
	}

	[Fact]
	public void HiyPayPageAnsweredUnpaidClosesTheWebView()
	{
		LogInAndBuy();
		Game.Do("tap ProviderItem007", "tap ShopItem001");
		// Choosing the shop item opens exactly one web view. It must be gone after the four-second
		// wait, with no subscriptions request sent.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<UniWebView>());
		Game.Do("wait 4");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<UniWebView>());
		Assert.Equal(0, Requests("/v2/user/subscriptions"));
		AssertUnpaid();
	}

	[Fact]
	public void HiyPayPageSayingUnsuccessfulGrantsNothing()
	{
		LogInAndBuy();
		string page = Game.FreeAddress();
		string server = WebHosts.Server;
		using (HttpListener listener = AnswerOnce(page, "<html><body><p>Payment unsuccessful</p></body></html>"))
		{
			try
			{
				// Here WebHosts.Server, not the game host, serves the payment page, so the web
				// view loads the listener's unsuccessful page.
				WebHosts.Server = page;
				Game.Do("tap ProviderItem007", "tap ShopItem001", "wait 4");
			}
			finally { WebHosts.Server = server; }
		}
		Assert.Equal(0, Requests("/v2/user/subscriptions"));
		AssertUnpaid();
	}
}
