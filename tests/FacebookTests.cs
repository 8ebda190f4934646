using System.Linq;
using AldaRex;
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>Issue 16 (J25): the Facebook share after the last level of a set, the invite reward and the rewarded video.</summary>
public class FacebookTests
{
	/// <summary>A new player signs in with Facebook from the login menu, where the game starts; the update box of the main menu that follows is closed.</summary>
	static void SignIn()
	{
		AldaRex.AldaRex.LogoutFromFacebook();
		Game.Start();
		Game.Do("tap btnFacebook", "tap Box_Download/btnBack");
		Assert.True(PR_User.LoggedIn);
	}

	/// <summary>
	/// A subscribed player (test-only) who has won the minigames before the last opens it from the
	/// minigames menu; it ends: its summary opens, as the minigame's own ShowSummaryMenu opens it.
	/// </summary>
	static void FinishLastMinigame()
	{
		Game.Subscribe();
		Game.SetProgress(GameType.Minigames, PlayerProfile.maxLevelMinigames - 1);
		Game.Do("tap Minigames", "tap ContentButton(Clone)#" + PlayerProfile.maxLevelMinigames);
		Assert.Equal(PlayerProfile.maxLevelMinigames - 1, GlobalVariables.curLevel);
		IngameMenuManager.instance.CreateBox(IngameMenuType.SummaryMenu);
		EngineLoop.Run(1f);
	}

	static string Text(string id) { return Localisation.instance.GetText(id); }

	static void OnScreen(string text) { Assert.Contains(text, Game.Screen(), System.StringComparison.Ordinal); }

	static bool Logged(string text) { lock (Game.Log) return Game.Log.Any(l => l.Contains(text)); }

	/// <summary>The player as the server keeps it, once the invite count has come back: the credits and custom-data replies of an invite come back in either order, and each sets the local player.</summary>
	static PR_Player OnServer(int invites)
	{
		for (int i = 0; i < 60 && PR_Utility.ParseInt(PR_Player.Player.custom_data, "invite_count") < invites; i++) EngineLoop.Step();
		return new PR_Player(Game.One(cb => PR_Player.GetPlayerInfo(PR_Player.ID, cb)));
	}

	[Fact]
	public void FinishingTheLastMinigameSharesOnFacebook()
	{
		SignIn();
		FinishLastMinigame();

		OnScreen(Text("ID_Success"));
		Assert.Equal(0f, Box_BusyIndicator.instance.GetComponent<CanvasGroup>().alpha);
		Assert.Equal(1, PR_Profile.ShareCount);
		Assert.True(Logged("Analytics event share_on_facebook"));
		Assert.True(PlayerProfile.MinigamesCompleted);

		FinishLastMinigame();
		Assert.Equal(1, PR_Profile.ShareCount);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void SharingWhenSignedOutOfFacebookSignsInFirst()
	{
		AldaRex.AldaRex.LogoutFromFacebook();
		Game.Start();
		FinishLastMinigame();

		Assert.True(FB.IsLoggedIn);
		Assert.Equal(0, PR_Profile.ShareCount);
		Assert.False(Logged("share_on_facebook"));
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void InvitingAFriendGivesTheClampedReward()
	{
		SignIn();
		FacebookManager.instance.InviteFriends("ID_Invite", "ID_InviteMessage");
		EngineLoop.Run(1f);

		OnScreen(string.Format(Text("ID_Reward_FriendsInvited"), 1, 5000));
		PR_Player player = OnServer(1);
		Assert.Equal(5000, player.credits);
		Assert.Equal(1, PR_Utility.ParseInt(player.custom_data, "invite_count"));
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void AnInviteRewardThatCannotReachTheServerHidesTheBusyBox()
	{
		SignIn();
		Game.Server.Stop();
		FacebookManager.instance.InviteFriends("ID_Invite", "ID_InviteMessage");
		EngineLoop.Run(1f);

		OnScreen(Text("ID_ConnectionError"));
		Assert.Equal(0f, Box_BusyIndicator.instance.GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void PastTheInviteLimitNoRewardIsGiven()
	{
		SignIn();
		for (int i = 0; i < 3; i++)
		{
			FacebookManager.instance.InviteFriends("ID_Invite", "ID_InviteMessage");
			EngineLoop.Run(1f);
			if (i < 2) Game.Do("tap btnEnter");
		}

		OnScreen(Text("ID_InviteLimitReached"));
		PR_Player player = OnServer(3);
		Assert.Equal(10000, player.credits);
		Assert.Equal(3, PR_Utility.ParseInt(player.custom_data, "invite_count"));
	}

	[Fact]
	public void ARewardedVideoAddsItsCredits()
	{
		SignIn();
		PR_AdsEvents.FireCoinsRewardedEvent(true);
		EngineLoop.Run(1f);

		OnScreen(string.Format(Text("ID_Reward_Video"), 10000));
		Assert.Equal(10000, PR_Player.Player.credits);
		Assert.Equal(0, Game.Exceptions);
	}
}
