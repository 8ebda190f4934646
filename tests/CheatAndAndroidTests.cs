/*
 * Checks that each anti-cheat detection during a reading game brings up the localised cheat
 * message, and that its OK returns to the Menu scene. Also checks that the Android-facing calls,
 * messages and SMS events run on the desktop player without script exceptions.
 */
using System;
using System.Linq;
using AldaRex;
using CodeStage.AntiCheat.Detectors;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Issue 20: cheat detection (J32) and the Android side on this desktop player (J33).</summary>
public class CheatAndAndroidTests
{
	[Theory]
	[InlineData("speed")]
	[InlineData("injection")]
	[InlineData("obscured")]
	public void ADetectionInAGameShowsTheCheatMessageAndOkReturnsToTheMenu(string detector)
	{
		Game.Start();
		Game.ToMainMenu();
		Game.Do("tap Readings", "tap ContentButton(Clone)#1");
		Assert.Equal("Game_Reading", SceneManager.GetActiveScene().name);

		// Each name maps to one detector's static Detect. Any name other than speed or injection
		// falls through to the obscured-value detector.
		Action detect = detector == "speed" ? SpeedHackDetector.Detect : detector == "injection" ? InjectionDetector.Detect : ObscuredCheatingDetector.Detect;
		detect();
		Game.Do("wait 1");
		Assert.Contains(Localisation.instance.GetText("ID_CheatMessage"), Game.Screen());

		Game.Do("tap OK", "wait 1");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void AndroidCallsAndCallbacksRunOnTheDesktopPlayerWithoutFailing()
	{
		Game.Start();
		PermissionsManager permissions = PermissionsManager.instance;
		permissions.CheckForPermissions();
		Assert.True(permissions.CanReadPhoneState() && permissions.CanReadSMS() && permissions.CanCallPhone());

		string sms = null, sent = null;
		Action<string> onSms = m => sms = m, onSent = m => sent = m;
		// The handlers are attached only for the messages below and removed in the finally, so
		// later events cannot write to these locals.
		PR_Events.onSMSReceived += onSms;
		PR_Events.onSMSSent += onSent;
		try
		{
			// The Android side sends these to the AldaRexManager object by message.
			GameObject manager = AldaRexManager.instance.gameObject;
			// Each message carries a plain string. The SMS handlers must pass that string on
			// unchanged through the matching PR_Events.
			manager.SendMessage("SMSReceived", "12345,Your verification code");
			manager.SendMessage("SMSSent", "0971234567");
			manager.SendMessage("AndroidPermissionCallback", "{\"Permission\":\"android.permission.RECEIVE_SMS\",\"RawStatus\":-1}");
		}
		finally
		{
			PR_Events.onSMSReceived -= onSms;
			PR_Events.onSMSSent -= onSent;
		}
		Assert.Equal(("12345,Your verification code", "0971234567"), (sms, sent));

		// A permission denied for good asks to open the settings (nothing to open here).
		Game.Do("wait 1");
		Assert.True(Box_Message.instance.bActive);
		Game.Do("tap OK");

		// Only the script exception count is checked: these native wrappers must return without
		// throwing here.
		PR_NativeWrapper.SendSMS("0971234567", "code 12345");
		PR_NativeWrapper.SendSMS("code 12345");
		PR_NativeWrapper.SendSMSDirect("0971234567", "code 12345");
		PR_NativeWrapper.ComposeEmail("support@edu.example");
		PR_NativeWrapper.Initialise("grade_01_myanmar", "Grade 01 Myanmar");
		PR_NativeWrapper.InitialiseCODAPayment("key", "sandbox", "MM", "MMK", 104, 104);
		Assert.Equal(0, Game.Exceptions);
	}
}
