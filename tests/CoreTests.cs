using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The play scene's own rules that every room rests on: start and save, the hero, chasers, doors.</summary>
public class CoreTests
{
	/// <summary>Starts a Priscilla game and puts her in _room with the flags given.</summary>
	static Play InRoom(string _room, params string[] _flags)
	{
		return Play.Saved("Priscilla", _room, string.Join(" ", _flags));
	}

	[Fact]
	public void ContinueGoesBackToTheSavedRoomWithItsFlagsAndItems()
	{
		using (Play play = new Play("Demian", "tap", "tap", "act Effect", "tap", "pick 0", "tap", "tap"))
		{
			// The tutorial's item and flag are kept when the next room entry saves them.
			play.Run("room 1_4", "right");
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
			Assert.Contains("no such choice", play.Run("pick 2"));
			Assert.Contains("a choice is open: pick N", play.Run("tap"));
			play.Run("pick 1");
			Assert.Equal(0, play.Info.GetItemCount("item_0_0_tutorial_box_key"));
			Assert.Contains("no choice is open", play.Run("pick 0"));
		}
	}

	[Fact]
	public void TheKeypadStepsOnOpenTilesOnlyAndNotUnderAPopup()
	{
		using (Play play = new Play("Demian"))
		{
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
			string screen = play.Run("use Box item_0_0_tutorial_box_key");
			Assert.Contains("item_0_0_tutorial_box_key is not in the inventory", screen);
			Assert.DoesNotContain("text_0_0_12", screen);
		}
	}

	[Fact]
	public void ADollChaserCatchesTheHeroAndTheRoomPlaysTheDeath()
	{
		using (Play play = InRoom("1_1", "Map_1_7_Pr_Tile_Event_2"))
		{
			// The doll comes in on the hero's entry tile a second after him.
			string screen = play.Run("wait 1.5");
			Assert.Contains("music BGM_monster", screen);
			Assert.Contains("DemianSmallDollBase catches Hero", screen);
			Assert.Contains("CenterMessage: text_1_7_3", screen);
			Assert.Contains("saving is off now", play.Run("save"));
			Assert.Contains("Hero dies", play.Run("tap"));
			Assert.Contains("back at the title: the run ends", play.Run("wait 2"));
		}
	}

	[Fact]
	public void AFireDollCatchingDemianKillsHimAtOnce()
	{
		using (Play play = new Play("Demian", "tap", "tap"))
		{
			play.Info.SetStringData("Create_Monster_FireMonster", "Y");
			string screen = play.Run("room 1_2", "wait 3");
			Assert.Contains("DemianSmallDollBase catches Hero", screen);
			Assert.Contains("Hero dies (Default)", screen);
			Assert.DoesNotContain("CenterMessage", screen);
		}
	}

	[Fact]
	public void AScriptedWalkEndsInItsCallback()
	{
		using (Play play = new Play("Demian", "tap", "tap"))
		{
			play.Info.SetStringData("Create_Monster_FireMonster", "Y");
			string screen = play.Run("room 1_3", "trigger FollowMonster", "wait 3");
			Assert.Contains("Hero walks to (5, 9)", screen);
			// The room's lamp offer is up first; the walk's callback shows next.
			Assert.Contains("MessagePopup: (ui_gameplay_demian1_upset) text_1_3_12", play.Run("tap"));
		}
	}

	[Fact]
	public void ALockedDoorSaysSoAndAnOpenedOneOpens()
	{
		using (Play play = InRoom("1_6", "Get_item_1_10_1floor_corridor_key"))
		{
			// The doll's scene locks the door until the doll is dealt with.
			for (int i = 0; i < 40 && !play.Screen.Contains("TimerUI"); i++)
				play.Run("tap", "wait 0.5");
			Assert.Contains("MessagePopup: sys_event_close1", play.Run("act mTile_9_0_Event"));
		}
		using (Play play = new Play("Demian", "tap", "tap"))
		{
			play.Info.AddItemCount("item_1_5_2floor_key", "1");
			play.Run("room 1_2", "use Door item_1_5_2floor_key");
			Assert.Contains("csTileMap_1_2_Door: the door is open", play.Run("act Door"));
		}
	}

	[Fact]
	public void ASoundAlreadyPlayingIsSkipped()
	{
		using (Play play = new Play("Demian", "tap", "tap", "room 1_2", "act Door", "tap"))
		{
			Assert.DoesNotContain("sound sound_0_19_door_lock_already", play.Run("act Door", "tap"));
			Assert.Contains("sound sound_0_19_door_lock_already", play.Run("wait 1", "act Door"));
		}
	}
}
