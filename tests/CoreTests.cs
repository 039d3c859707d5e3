/*
 * Each test drives the `Play` harness with text commands such as tap, pick N, act, use, room,
 * wait, save and keypad steps. It then checks the text the screen collected, the hero's tile, or
 * the flags and items in `Info`. Games start either from the hero-select commands given to the
 * constructor or from a save built by `Play.Saved`. The `using` blocks dispose each game before
 * the next test runs.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The play scene's own rules that every room rests on: start and save, the hero, chasers, doors.</summary>
public class CoreTests
{
	/// <summary>Starts a Priscilla game and puts her in _room with the flags given.</summary>
	static Play InRoom(string _room, params string[] _flags)
	{
		// The flags are joined with spaces into one string, so a call without flags passes an
		// empty flag string.
		return Play.Saved("Priscilla", _room, string.Join(" ", _flags));
	}

	[Fact]
	public void ContinueGoesBackToTheSavedRoomWithItsFlagsAndItems()
	{
		// The tail of these commands opens the tutorial action popup and picks index 0, which is
		// the choice that yields the box key checked below.
		using (Play play = new Play("Demian", "tap", "tap", "act Effect", "tap", "pick 0", "tap", "tap"))
		{
			// The tutorial's item and flag are kept when the next room entry saves them.
			play.Run("room 1_4", "right");
			// Continuing must reload the save written when room 1_4 was entered, so the screen has
			// to end with that room line and its music.
			play.Start("Continue");
			Assert.EndsWith("room 1_4\nmusic BGS_floor1_staticpony1_dmmmmdmddmmm\n", play.Screen);
			Assert.Equal(new Vector2(5f, 5f), play.mHost.mHero.mCurrentIndex);
			Assert.Equal("Y", play.Info.GetStringData("Tutorial_1"));
			Assert.Equal(1, play.Info.GetItemCount("item_0_0_tutorial_box_key"));
		}
	}

	[Fact]
	public void NoSaveGoesBackToTheTitle()
	{
		using (Play play = new Play("Continue"))
		{
			Assert.Contains("no saved game", play.Screen);
			Assert.True(play.mHost.mEnded);
		}
	}

	[Fact]
	public void TheActionPopupSendsThePickedIndexAndOnlyAnOfferedOne()
	{
		using (Play play = new Play("Demian", "tap", "tap", "act Effect", "tap"))
		{
			// Index 2 is outside the offered choices, so the popup stays open and the following
			// tap is refused too.
			Assert.Contains("no such choice", play.Run("pick 2"));
			Assert.Contains("a choice is open: pick N", play.Run("tap"));
			play.Run("pick 1");
			Assert.Equal(0, play.Info.GetItemCount("item_0_0_tutorial_box_key"));
			// The previous pick closed the popup, so a second pick has nothing to answer.
			Assert.Contains("no choice is open", play.Run("pick 0"));
		}
	}

	[Fact]
	public void TheKeypadStepsOnOpenTilesOnlyAndNotUnderAPopup()
	{
		using (Play play = new Play("Demian"))
		{
			// The game opens with a popup, so the first step is refused until the two taps close
			// it.
			Assert.Contains("a popup is open: tap", play.Run("up"));
			play.Run("tap", "tap");
			Assert.Contains("Hero at (5, 3) facing UP", play.Run("up 2"));
			// The tutorial's down door stands on (5, 2): the hero turns to it and stays.
			Assert.Contains("Hero at (5, 3) facing UP", play.Run("up"));
			Assert.Contains("MessagePopup: text_0_0_17", play.Run("act DownDoor"));
		}
	}

	[Fact]
	public void AnItemNotHeldCannotBeUsed()
	{
		using (Play play = new Play("Demian", "tap", "tap"))
		{
			// The refusal must come instead of the box's reaction text, not alongside it.
			string screen = play.Run("use Box item_0_0_tutorial_box_key");
			Assert.Contains("item_0_0_tutorial_box_key is not in the inventory", screen);
			Assert.DoesNotContain("text_0_0_12", screen);
		}
	}

	[Fact]
	public void NoSavingWhileAChaserIsOut()
	{
		using (Play play = InRoom("1_1", "Map_1_7_Pr_Tile_Event_2"))
		{
			// Saving works before the chaser appears. Three steps right plus half a second bring
			// in the monster music, and after that saving is refused.
			Assert.Contains("saved", play.Run("save"));
			play.Run("right 3", "wait 0.5");
			Assert.Contains("music BGM_monster", play.Screen);
			Assert.Contains("saving is off now", play.Run("save"));
		}
	}

	[Fact]
	public void ClosingAPopupBringsTheKeypadBackBeforeItsListenerHears()
	{
		using (Play play = Play.Saved("Demian", "2_1"))
		{
			// The rat scene's listener hides the keypad again as its first popup closes.
			Assert.Contains("the keypad is off", play.Run("tap", "up"));
			// The trigger, wait and tap sequence replays the rat scene's two moves and popups. The
			// last step then proves the keypad is usable again.
			play.Run("trigger Rat_Move_1_End", "wait 1", "tap", "wait 1.5", "trigger Rat_Move_1_End", "tap");
			Assert.Contains("Hero at (5, 4) facing UP", play.Run("up"));
		}
	}

	[Fact]
	public void AChaserAppearingOnTheHerosTileCatchesHimOnlyIfHeStays()
	{
		// Two fresh games start from the same save. In the first the hero steps down right after
		// entering 2_6 and is not caught. In the second he waits a second on the entry tile and is
		// caught.
		using (Play play = Play.Saved("Demian", "2_5", "Map_2_3_FollowMonster"))
		{
			play.Run("room 2_6");
			string away = play.Run("down", "wait 0.2");
			Assert.Contains("Hero at (5, 6) facing DOWN", away);
			Assert.DoesNotContain("catches", away);
		}
		using (Play play = Play.Saved("Demian", "2_5", "Map_2_3_FollowMonster"))
			Assert.Contains("DemianRatDollBase catches Hero", play.Run("room 2_6", "wait 1"));
	}

	[Fact]
	public void ASoundAlreadyPlayingIsSkipped()
	{
		// The setup acts on the door once. Acting again at once must not replay the lock sound,
		// but after a one-second wait it plays again.
		using (Play play = new Play("Demian", "tap", "tap", "room 1_2", "act Door", "tap"))
		{
			Assert.DoesNotContain("sound sound_0_19_door_lock_already", play.Run("act Door", "tap"));
			Assert.Contains("sound sound_0_19_door_lock_already", play.Run("wait 1", "act Door"));
		}
	}
}
