/*
 * Opens the readings and poems menus for a new player with chosen saved progress and an optional
 * subscription, then taps through tiles and the lessons HUD. `OpenMenu` always starts a fresh
 * game, so each test sets up its own progress. `Title` builds the title that each content should
 * show, and the tests compare it with the screen's txtTitle line. The poems side uses
 * `GameType.Practice`, which is the value that makes `OpenMenu` and the menu taps choose Poems.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Jobs J6-J7: the readings and the poems, from the main menu's tiles through the lessons HUD.</summary>
public class ReadingsAndPoemsTests
{
	/// <summary>
	/// Handle of the n-th tile in the menu, as the screen lists it.
	/// </summary>
	static string Tile(int n) { return "ContentButton(Clone)#" + n; }

	static string Scene { get { return EngineLoop.CurrentSceneName; } }

	/// <summary>A new player with this progress saved (and the education club when paid), at the readings or poems menu.</summary>
	static void OpenMenu(GameType type, int progress = 0, bool paid = false)
	{
		Game.Start();
		Game.ToMainMenu();
		if (paid) Game.Subscribe();
		if (progress > 0) Game.SetProgress(type, progress);
		Game.Do(type == GameType.Reading ? "tap Readings" : "tap Poems");
	}

	static string Title(GameType type, int n)
	{
		// A reading's title is the localised word followed by a dash and its number. A poem's
		// title comes from its own id with a two-digit number, so n = 3 gives ID_TitlePoem03.
		return type == GameType.Reading ? Localisation.instance.GetText("ID_Reading") + "-" + n : Localisation.instance.GetText("ID_TitlePoem" + n.ToString("00"));
	}

	[Theory]
	[InlineData(GameType.Reading, 14, "Game_Reading", "Reading_001(Clone)")]
	[InlineData(GameType.Practice, 22, "Game_Practice", "Practice_001(Clone)")]
	public void FirstTileOpensItsContentAndFinishingItOpensTheNext(GameType type, int tiles, string scene, string content)
	{
		OpenMenu(type);
		string menu = Game.Screen();
		// For a new player, 14 reading tiles or 22 poem tiles are listed and all but the first are
		// disabled. Reading tiles are labelled with their number, poem tiles with their title.
		Assert.Equal(tiles, Regex.Matches(menu, "button ContentButton").Count);
		Assert.Equal(tiles - 1, Regex.Matches(menu, "button ContentButton.* \\(disabled\\)").Count);
		Assert.DoesNotContain(Tile(1) + " \"" + (type == GameType.Reading ? "1" : Title(type, 1)) + "\" (disabled)", menu);

		Game.Do("tap " + Tile(1));
		Assert.Equal(scene, Scene);
		string screen = Game.Screen();
		Assert.Contains("image " + content, screen);
		Assert.Contains("text txtTitle: " + Title(type, 1) + "\n", screen);
		// Next stays disabled on the first content until it is finished.
		Assert.Contains("button btnNext \"Next\" (disabled)", screen);

		Game.Do("tap Finished");
		// Finishing the first content saves level 1, which enables tile 2 after returning to the
		// menu while tile 3 stays disabled.
		Assert.Equal(1, PlayerProfile.GetCurLevel(type));
		Game.Do("tap btnHome");
		Assert.Equal("Menu", Scene);
		Game.ToMainMenu();
		Game.Do(type == GameType.Reading ? "tap Readings" : "tap Poems");
		menu = Game.Screen();
		Assert.DoesNotContain(Tile(2) + " \"" + (type == GameType.Reading ? "2" : Title(type, 2)) + "\" (disabled)", menu);
		Assert.Contains(Tile(3) + " \"" + (type == GameType.Reading ? "3" : Title(type, 3)) + "\" (disabled)", menu);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void FinishingAnEarlierReadingKeepsTheProgress()
	{
		OpenMenu(GameType.Reading, 3);
		Game.Do("tap " + Tile(1), "tap Finished");
		// Finishing an earlier content with progress 3 saved leaves the saved level at 3 and does
		// not lower it.
		Assert.Equal(3, PlayerProfile.GetCurLevel(GameType.Reading));
	}

	/// <summary>Next within the free tier moves on; past it only with the education club, else Box_FullVersion.</summary>
	[Theory]
	[InlineData(GameType.Reading, 2, false, true)]
	[InlineData(GameType.Reading, 3, false, false)]
	[InlineData(GameType.Practice, 3, false, false)]
	[InlineData(GameType.Practice, 3, true, true)]
	public void NextPastTheFreeTierNeedsTheSubscription(GameType type, int tile, bool paid, bool movesOn)
	{
		// With progress 5 saved, every tested tile can be opened, so only the subscription decides
		// Next. Tile 2 moves on to 3, while tile 3 stays put and shows Box_FullVersion unless
		// paid.
		OpenMenu(type, 5, paid);
		Game.Do("tap " + Tile(tile), "tap Next");
		string screen = Game.Screen();
		Assert.Contains("text txtTitle: " + Title(type, movesOn ? tile + 1 : tile) + "\n", screen);
		Assert.Equal(!movesOn, screen.Contains("Box_FullVersion (box)"));
	}

	[Fact]
	public void RestartReloadsPreviousGoesBackAndEscapeStays()
	{
		OpenMenu(GameType.Reading, 5);
		Game.Do("tap " + Tile(2));
		LevelBehaviors first = LevelBehaviors.instance;
		Game.Do("tap Restart");
		// Restart builds a new `LevelBehaviors`, so the instance differs while the title stays
		// that of tile 2.
		Assert.NotSame(first, LevelBehaviors.instance);
		Assert.Contains("text txtTitle: " + Title(GameType.Reading, 2) + "\n", Game.Screen());
		Game.Do("tap Previous");
		string screen = Game.Screen();
		Assert.Contains("text txtTitle: " + Title(GameType.Reading, 1) + "\n", screen);
		Assert.Contains("image Reading_001(Clone)", screen);
		Assert.Contains("button btnPrevious \"Previous\" (disabled)", screen);
		// The newline right after "Next" means the line has no "(disabled)" suffix, so Next is
		// enabled.
		Assert.Contains("button btnNext \"Next\"\n", screen);
		Game.Do("key Escape");
		Assert.Equal("Game_Reading", Scene);
		Assert.Equal(0, Game.Exceptions);
	}

	[Fact]
	public void MusicShowsAndSwitchesTheSavedSetting()
	{
		OpenMenu(GameType.Practice);
		// Set before the tile is opened, so the HUD shows the saved setting as it loads.
		PlayerProfile.MuteMusic = true;
		Game.Do("tap " + Tile(1));
		Assert.Contains("toggle btnMusic \"Music [off]\"", Game.Screen());
		Game.Do("tap btnMusic");
		Assert.False(PlayerProfile.MuteMusic);
		Game.Do("tap btnMusic");
		Assert.True(PlayerProfile.MuteMusic);
		// Two taps bring the setting back to muted, and the sound manager's source follows it.
		Assert.True(SoundManager.instance.GetComponent<AudioSource>().mute);
	}
}
