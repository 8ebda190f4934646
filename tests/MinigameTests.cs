using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Issue 11 (J8-J16): the eight minigames from the minigames menu to the summary, their HUD and the summary's buttons.</summary>
public class MinigameTests
{
	/// <summary>A new player at minigame n (1-8) from the minigames menu: the ones before it won, and past the free tier a subscription.</summary>
	static void Open(int n)
	{
		Game.Start();
		Game.ToMainMenu();
		if (n > PlayerProfile.maxFreeLevelMinigames) Game.Subscribe();
		if (n > 1) Game.SetProgress(GameType.Minigames, n - 1);
		Game.Do("tap Minigames", "tap ContentButton(Clone)#" + n);
	}

	static Minigame Minigame { get { return UnityEngine.Object.FindObjectOfType<Minigame>(); } }

	/// <summary>The question on screen, with its answer key.</summary>
	static Question_Minigame Current
	{
		get { return (Question_Minigame)typeof(Minigame).GetField("curQuestion", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Minigame); }
	}

	/// <summary>Lets time go by until question k (from 1) is on screen and its timer runs (005: and its boxes are in place).</summary>
	static void WaitForQuestion(int k)
	{
		for (int i = 0; i < 300 && !(Minigame && Minigame.curQuestionIndex == k - 1 && Timer.instance.IsTimerActive()); i++) EngineLoop.Step();
		Assert.True(Minigame.curQuestionIndex == k - 1 && Timer.instance.IsTimerActive(), "question " + k + " not shown\n" + Game.Screen());
		if (Minigame is Minigame005) EngineLoop.Run(0.5f);
		Assert.Equal("ေမးခြန္း : " + k + "/3", Text("txtQuestionProgress"));
	}

	/// <summary>Lets the timer of the question on screen run out.</summary>
	static void TimeOut()
	{
		for (int i = 0; i < 400 && Timer.instance.IsTimerActive(); i++) EngineLoop.Step();
		Assert.False(Timer.instance.IsTimerActive());
	}

	/// <summary>The lines of a section of the screen (a menu, a box, the minigame).</summary>
	static string[] Section(string name)
	{
		return Regex.Split(Game.Screen(), "\n(?! )").Where(s => s.StartsWith(name)).SelectMany(s => s.Split('\n').Skip(1)).ToArray();
	}

	static string Text(string name)
	{
		Match m = Regex.Match(Game.Screen(), "\n  text " + name + ": (.*)");
		return m.Success ? m.Groups[1].Value : null;
	}

	static int Stars(string section) { return Section(section).Count(l => l.StartsWith("  text Star")); }

	/// <summary>The handle of the tappable object on screen that shows what (its text, picture or name).</summary>
	static string Handle(string what, bool not = false)
	{
		foreach (Match m in Regex.Matches(Game.Screen(), "\n  tap (\\S+)(?: \"(.*)\")?"))
		{
			string label = m.Groups[2].Value;
			bool shows = label == what || label == "[" + what + "]" || label.StartsWith(what + " / ") || m.Groups[1].Value.Contains(what);
			if (shows != not) return m.Groups[1].Value;
		}
		throw new Exception("nothing shows " + what + "\n" + Game.Screen());
	}

	/// <summary>Gives the right answer as the player would: a tap on it (006: on its parts in order; 005: each item dragged onto its box).</summary>
	static void AnswerRight(int n)
	{
		Question_Minigame q = Current;
		switch (n)
		{
			case 3: Game.Do("tap " + Handle(q.Answer == "right" ? "_Right" : "_Wrong")); break;
			case 4: Game.Do("tap " + Handle(q.AnswersList[0].ToString())); break;
			case 5: foreach (Question item in UnityEngine.Object.FindObjectsOfType<Question>().ToList()) DragHome(item); break;
			case 6: foreach (object part in q.AnswerIndexesList) Game.Do("tap " + Handle(part.ToString())); break;
			default: Game.Do("tap " + Handle(q.Answer)); break;
		}
	}

	/// <summary>005: drags an item onto the box of its place.</summary>
	static void DragHome(Question item)
	{
		Game.Do("drag " + item.name + " " + UnityEngine.Object.FindObjectsOfType<AnswerBox_Minigame005>().First(b => b.index == item.CorrectIndex).name);
	}

	static string[] Localised(params string[] ids) { return ids.Select(id => Localisation.instance.GetText(id)).ToArray(); }

	/// <summary>Waits for the summary and its star animation.</summary>
	static void WaitForSummary()
	{
		Game.Do("wait 5");
		Assert.NotEmpty(Section("SummaryMenu"));
	}

	[Theory]
	[InlineData(1), InlineData(2), InlineData(3), InlineData(4), InlineData(5), InlineData(6), InlineData(7), InlineData(8)]
	public void PlaysARoundToItsSummary(int n)
	{
		Open(n);
		Assert.Equal((MinigameType)(n - 1), GlobalVariables.minigameType);
		for (int k = 1; k <= 3; k++)
		{
			WaitForQuestion(k);
			AnswerRight(n);
			Assert.Equal(k.ToString(), Text("txtRight"));
		}
		WaitForSummary();
		Assert.Contains(Text("txtSummaryStatus"), Localised("ID_CongratulationWonMessageA", "ID_CongratulationWonMessageB", "ID_CongratulationWonMessageC"));
		Assert.Equal(3, Stars("SummaryMenu"));
		Assert.Equal(3, PlayerProfile.GetMinigameStarsFromIndex(n - 1));
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void TimeoutWrongAndRightCountAndTheStarsLeftShowOnTheTile()
	{
		Open(1);
		WaitForQuestion(1);
		string box = Handle(Current.Answer);
		TimeOut();
		Game.Do("wait 0.5", "tap " + box);
		Assert.Equal(("0", "1", 2), (Text("txtRight"), Text("txtWrong"), Stars("HUDMinigamesMenu")));

		WaitForQuestion(2);
		Game.Do("tap " + Handle(Current.Answer, not: true), "wait 0.5");
		Assert.Equal(("0", "2", 1), (Text("txtRight"), Text("txtWrong"), Stars("HUDMinigamesMenu")));

		WaitForQuestion(3);
		AnswerRight(1);
		Game.Do("wait 0.5");
		Assert.Equal(("1", "2", 1), (Text("txtRight"), Text("txtWrong"), Stars("HUDMinigamesMenu")));

		WaitForSummary();
		Assert.Contains(Text("txtSummaryStatus"), Localised("ID_CongratulationWonMessageA", "ID_CongratulationWonMessageB", "ID_CongratulationWonMessageC"));
		Assert.Equal(1, Stars("SummaryMenu"));
		Assert.Equal(1, PlayerProfile.GetMinigameStarsFromIndex(0));

		Game.Do("tap btnExit");
		Game.ToMainMenu();
		Game.Do("tap Minigames");
		Assert.Equal(1, UnityEngine.Object.FindObjectsOfType<ContentButton>().First(t => t.index == 0).Stars.Count(s => s.activeSelf));
		Assert.DoesNotContain("ContentButton(Clone)#2 \"ကြက္လပ္ျဖည့္\" (disabled)", Game.Screen());
	}

	[Fact]
	public void ThreeWrongAnswersLoseTheGameAndRestartPlaysAgain()
	{
		Open(1);
		for (int k = 1; k <= 3; k++)
		{
			WaitForQuestion(k);
			Game.Do("tap " + Handle(Current.Answer, not: true));
		}
		WaitForSummary();
		Assert.Contains(Text("txtSummaryStatus"), Localised("ID_LostMessageA", "ID_LostMessageB", "ID_LostMessageC"));
		Assert.Equal(0, Stars("SummaryMenu"));
		Assert.Contains("  button btnNext \"Next\" (disabled)", Section("SummaryMenu"));
		Assert.Equal(0, PlayerProfile.GetCurLevel(GameType.Minigames));

		Game.Do("tap btnRestart");
		WaitForQuestion(1);
		Assert.Equal(("0", 3), (Text("txtWrong"), Stars("HUDMinigamesMenu")));
	}

	/// <summary>005 and 006 are answered in parts: a timeout after a part must not carry it into the next question.</summary>
	[Theory]
	[InlineData(5), InlineData(6)]
	public void ATimeoutAfterAPartLeavesTheNextQuestionWhole(int n)
	{
		Open(n);
		WaitForQuestion(1);
		if (n == 5) DragHome(UnityEngine.Object.FindObjectsOfType<Question>().First());
		else Game.Do("tap " + Handle(Current.AnswerIndexesList[0].ToString()));
		TimeOut();

		WaitForQuestion(2);
		List<Action> parts = n == 5
			? UnityEngine.Object.FindObjectsOfType<Question>().Select(item => (Action)(() => DragHome(item))).ToList()
			: Current.AnswerIndexesList.Cast<object>().Select(part => (Action)(() => Game.Do("tap " + Handle(part.ToString())))).ToList();
		for (int i = 0; i < parts.Count; i++)
		{
			parts[i]();
			Assert.Equal((i == parts.Count - 1 ? "1" : "0", "1"), (Text("txtRight"), Text("txtWrong")));
		}
		WaitForQuestion(3);
	}

	/// <summary>006: a box left over is tapped right after the last part, before the boxes go: it neither counts nor moves the round on.</summary>
	[Fact]
	public void ATapJustAfterTheLastPartOf006IsNotCounted()
	{
		Open(6);
		WaitForQuestion(1);
		string[] parts = Current.AnswerIndexesList.Cast<object>().Select(p => p.ToString()).ToArray();
		string leftOver = Handle(Current.AnswersList.Cast<object>().Select(a => a.ToString()).First(a => !parts.Contains(a)));
		foreach (string part in parts) { GameHost.View.Tap(Handle(part)); EngineLoop.Step(); }
		GameHost.View.Tap(leftOver);

		WaitForQuestion(2);
		Assert.Equal(("1", "0"), (Text("txtRight"), Text("txtWrong")));
		Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<AnswerBox_Minigame>().Count(b => b.gameObject.activeInHierarchy));
	}

	[Fact]
	public void HudMusicRestartAndHome()
	{
		Open(1);
		WaitForQuestion(1);
		Game.Do("tap btnMusic");
		Assert.True(PlayerProfile.MuteMusic);
		Assert.Contains("  toggle btnMusic \"Music [off]\"", Section("HUDMinigamesMenu"));
		Game.Do("tap btnMusic");
		Assert.False(PlayerProfile.MuteMusic);

		AnswerRight(1);
		Game.Do("tap btnRestart");
		WaitForQuestion(1);
		Assert.Equal("0", Text("txtRight"));

		Game.Do("tap btnHome");
		Game.ToMainMenu();
		Assert.Contains("MainMenu (menu)", Game.Screen());
	}

	/// <summary>The summary's Next: the next minigame in the free tier, the paywall past it without a subscription.</summary>
	[Theory]
	[InlineData(1), InlineData(2)]
	public void SummaryNext(int n)
	{
		Open(n);
		for (int k = 1; k <= 3; k++)
		{
			WaitForQuestion(k);
			AnswerRight(n);
		}
		WaitForSummary();
		Game.Do("tap btnNext");
		if (n < PlayerProfile.maxFreeLevelMinigames)
		{
			WaitForQuestion(1);
			Assert.Equal(Localised("ID_TitleMinigame02")[0], Text("txtTitle"));
		}
		else
		{
			Assert.NotEmpty(Section("Box_FullVersion"));
			Assert.Equal(n - 1, GlobalVariables.curLevel);
		}
	}
}
