/*
 * Checks local statistics and their panels, per-level correction lists, custom events logged to
 * Unity Analytics, server events with their offline cache file, and the profile picture with its
 * image cache. An outage is made by pointing both PR_Config.instance.Host and WebHosts.Server at a
 * local port nothing listens on. The address is put back in a finally block each time, so a failed
 * step cannot leave the later steps offline. What the server holds is read back through
 * GetPlayerAnalyticsData.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using AldaRex;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 18 (J29, J30): local statistics and their panels, custom events, server events with the offline cache, images.</summary>
public class AnalyticsTests
{
	static void SignIn()
	{
		// Signing out of Facebook first makes the btnFacebook tap run a full sign-in. The download
		// box that opens afterwards is closed with its Back button.
		AldaRex.AldaRex.LogoutFromFacebook();
		Game.Start();
		Game.Do("tap btnFacebook", "tap Box_Download/btnBack");
		Assert.True(PR_User.LoggedIn);
	}

	/// <summary>The game server (and the outside addresses it serves) cannot be reached: the client is pointed at a closed port.</summary>
	static void ServerDown()
	{
		// FreeAddress probes a port and releases it, so requests sent there fail to connect.
		string closed = Game.FreeAddress();
		PR_Config.instance.Host = WebHosts.Server = closed;
	}

	static void ServerBack() { PR_Config.instance.Host = WebHosts.Server = Game.Server.Address; }

	/// <summary>The player's events as the server lists them (GET /analytics/events).</summary>
	static string ServerEvents()
	{
		string text = null;
		// If no reply comes within the half-second run, text stays null and the caller's Contains
		// assert fails instead of waiting.
		PR_AnalyticsEvent.GetPlayerAnalyticsData(www => { text = www.text; return 0; });
		EngineLoop.Run(0.5f);
		return text;
	}

	static string EventCache { get { return Path.Combine(Application.persistentDataPath, "event-caches.data"); } }

	/// <summary>
	/// Log entries are added under the same lock, so the list is read while locked.
	/// </summary>
	static bool Logged(string text) { lock (Game.Log) return Game.Log.Any(l => l.Contains(text)); }

	[Fact]
	public void RecordedStatisticsShowOnTheStatisticsPanels()
	{
		Game.Start();
		Analytics.AddPlayingTime(GameType.Reading, 3725.4f);
		Analytics.AddGamePlayCount(GameType.Reading);
		Analytics.AddGamePlayCount(GameType.Reading);
		foreach (bool right in new[] { true, true, true, false }) Analytics.AddRightWrong(GameType.Reading, right);
		PlayerProfile.SetCurLevel(GameType.Reading, 5);
		PlayerProfile.SetMinigameStarsFromIndex(0, 3);
		PlayerProfile.SetMinigameStarsFromIndex(1, 2);

		GameObject statistics = EngineLoop.RootObjects().Single(g => g.name == "Statistics");
		statistics.SetActive(true);
		EngineLoop.Run(0.5f);

		string screen = Game.Screen();
		// The expected values trace back to the recorded data. 3725.4 seconds is 1 hour, 2 minutes
		// and 5 seconds, shown as 1:2:5. Over 2 sessions the average is 3725.4 / 2 = 1862.7. Three
		// answers were right and one wrong. The 5/24 stars are the 3 + 2 set on minigame indices 0
		// and 1. Panel #2, with nothing recorded, shows 0 sessions.
		foreach (string line in new[] { "txtStars#1: 15/45", "txtSessions#1: 2", "txtTotalTime#1: 1:2:5", "txtAverageTime#1: 1862.7",
			"txtCorrectCount#1: 3", "txtWrongCount#1: 1", "txtSessions#2: 0", "txtStars#3: 5/24" })
			Assert.Contains("text " + line + "\n", screen);
		// The readings bar fills to 5/15 after level 5 is set, compared to four decimal places.
		Assert.Equal(5f / 15, statistics.transform.Find("Analytics_Overall/progressBarReadings").GetComponent<Image>().fillAmount, 4);
		Assert.Equal(2, PlayerProfile.GetMinigameStarsFromIndex(1));
	}

	[Fact]
	public void CorrectionListsReadBackWhatWasAdded()
	{
		Game.Start();
		Analytics.AddCorrectionAnalytics(GameType.Minigames, 3, 0, true);
		Analytics.AddCorrectionAnalytics(GameType.Minigames, 3, 1, false);

		// Entries read back in index order, 0 then 1. A level or game type with nothing recorded
		// gives null, not an empty list.
		Assert.Equal(new ArrayList { true, false }, Analytics.GetCorrectionAnalytics(GameType.Minigames, 3));
		Assert.Null(Analytics.GetCorrectionAnalytics(GameType.Minigames, 4));
		Assert.Null(Analytics.GetCorrectionAnalytics(GameType.Reading, 3));
	}

	[Fact]
	public void TheFirstRunResetClearsTheStatistics()
	{
		Game.Start();
		Analytics.AddPlayingTime(GameType.Practice, 60f);
		Analytics.AddRightWrong(GameType.Practice, true);
		Analytics.AddCorrectionAnalytics(GameType.Practice, 0, 0, true);
		PlayerProfile.SetMinigameStarsFromIndex(2, 3);

		// With LifeStartTime cleared, reloading Splash runs the first-run reset. The reset wipes
		// playing time, right counts, corrections and minigame stars, then stores a new start
		// time.
		PlayerProfile.LifeStartTime = "";
		EngineLoop.LoadScene("Splash");
		EngineLoop.Run(1f);

		Assert.Equal(0f, Analytics.GetPlayingTime(GameType.Practice));
		Assert.Equal(0, Analytics.GetCorrectNum(GameType.Practice));
		Assert.Null(Analytics.GetCorrectionAnalytics(GameType.Practice, 0));
		Assert.Equal(0, PlayerProfile.GetTotalStarsForMinigame());
		Assert.NotEqual("", PlayerProfile.LifeStartTime);
	}

	[Fact]
	public void CustomEventsReachUnityAnalytics()
	{
		SignIn();
		AnalyticsManager.instance.AddCoinBought(500, "video");

		Assert.True(Logged("Analytics event coins_bought {player_id: " + PR_Player.Player.my_id + ", name: Test Parent, amount: 500, store_type: video}"));
	}

	[Fact]
	public void AnEventIsPostedToTheServer()
	{
		SignIn();
		string id = "event-" + Guid.NewGuid().ToString("N");
		PR_AnalyticsEvent.AddAnalytics(id, "minigame_finished", new Hashtable { { "stars", 3 } });
		EngineLoop.Run(0.5f);

		Assert.Contains(id, ServerEvents());
		Assert.False(PlayerProfile.NeedSync);
		Assert.Equal("Test Parent", PR_User.User.name);
	}

	[Fact]
	public void AnEventMadeOfflineIsCachedAndSentAfterTheNextSignIn()
	{
		SignIn();
		string id = "event-" + Guid.NewGuid().ToString("N");
		ServerDown();
		try
		{
			PR_AnalyticsEvent.AddAnalytics(id, "minigame_finished", new Hashtable { { "stars", 2 } });
			EngineLoop.Run(0.5f);
		}
		finally { ServerBack(); }

		Assert.True(PlayerProfile.NeedSync);
		Assert.Contains(id, File.ReadAllText(EventCache));
		Assert.DoesNotContain(id, ServerEvents());

		// The game is opened again: the sign-in (authorisation) syncs the offline caches.
		EngineLoop.LoadScene("Menu");
		EngineLoop.Run(3f);

		Assert.Contains(id, ServerEvents());
		Assert.Equal("", File.ReadAllText(EventCache));
		Assert.Equal(0f, Box_BusyIndicator.instance.GetComponent<CanvasGroup>().alpha);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void AFailedEventIsCachedWithItsOwnDataTellsItsCallerAndClearDataEmptiesTheCache()
	{
		SignIn();
		string first = "event-" + Guid.NewGuid().ToString("N"), second = "event-" + Guid.NewGuid().ToString("N");
		WWW failed = null;
		ServerDown();
		// Only this call is made against the closed port, and its callback gets the failed
		// request. The second event is posted after ServerBack, so it reaches the server and stays
		// out of the cache.
		try { PR_AnalyticsEvent.AddAnalytics(first, "minigame_finished", new Hashtable { { "stars", 1 } }, www => { failed = www; return 0; }); }
		finally { ServerBack(); }
		PR_AnalyticsEvent.AddAnalytics(second, "minigame_finished", new Hashtable { { "stars", 3 } });
		EngineLoop.Run(0.5f);

		Assert.False(string.IsNullOrEmpty(failed?.error));
		Assert.Contains(first, File.ReadAllText(EventCache));
		Assert.DoesNotContain(second, File.ReadAllText(EventCache));
		Assert.Contains(second, ServerEvents());

		PR_OfflineCacheManager.ClearData();
		Assert.Equal("", File.ReadAllText(EventCache));
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void TheProfilePictureIsDownloadedCachedAndTakenFromTheCache()
	{
		SignIn();
		PlayerInfoSetter badge = PlayerInfoSetter.instance;
		RawImage picture = badge.imgIcon.imgIcon;

		Assert.Equal(64, picture.texture.width);
		Assert.True(PR_CacheManager.HasCachedImage(MyUtility.ProfileIconURL()));

		ServerDown();
		try
		{
			// Offline, UpdateProfile first shows the default avatar. After the run, the cached
			// 64-pixel picture replaces it without any server.
			badge.UpdateProfile();
			Assert.Same(badge.defaultAvater.texture, picture.texture);
			EngineLoop.Run(0.5f);
		}
		finally { ServerBack(); }

		Assert.NotSame(badge.defaultAvater.texture, picture.texture);
		Assert.Equal(64, picture.texture.width);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void AFailedDownloadShowsTheDefaultPictureAndCachesNothing()
	{
		Game.Start();
		UI_Image image = new GameObject("Picture", typeof(RectTransform), typeof(RawImage)).AddComponent<UI_Image>();
		Sprite sprite = PlayerInfoSetter.instance.defaultAvater;
		image.AssignDefault(sprite);
		// The download from this path is expected to fail, so the default sprite must stay and
		// nothing is written at the local cache path.
		string url = Game.Server.Address + "/images/missing";
		image.LoadImage(url, false);
		EngineLoop.Run(0.5f);

		Assert.Same(sprite.texture, image.imgIcon.texture);
		Assert.False(File.Exists(PR_CacheManager.GetLocalURL(url)));
		Assert.Equal(0, Game.Exceptions);
	}
}
