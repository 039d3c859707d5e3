/*
 * Drives the game on typed commands from saved games and checks the text transcript it prints, for
 * floor 3 rooms and two rooms of floor 6. Each test builds a Play through At, then reads
 * play.Screen for what the room shows on entry and play.Run for what a list of commands prints.
 * Many assertions match newline-joined fragments, so the order of sounds, popups and item bar
 * changes within one step is part of the check. Some tests also read save data through play.Info,
 * csPlayerSecure or scene objects found with GameObject.Find, for state the transcript does not
 * print. Every Play sits in a using block, and a test that needs another starting state opens a
 * fresh Play instead of editing the old one.
 */
using System;
using UnityEngine;
using Xunit;

// Floor 3 (rooms 3_1 to 3_6, 3_10) and the tile events of rooms 6_4 and 6_5, played on typed commands.
public class Floor3Tests
{
	/// <summary>A saved game of _hero in _room (entered at 5,5 facing DOWN) with _flags set to "Y" and one of
	/// each of _items; the screen then holds only what the room shows from its entry on.</summary>
	static Play At(string _hero, string _room, string _flags = "", string _items = "")
	{
		// Forwards unchanged to Play.Saved; the tests pass several flags or items as one string
		// separated by single spaces.
		return Play.Saved(_hero, _room, _flags, _items);
	}

	/// <summary>
	/// Space-separated like any flags argument, so a test can append it after other flags with one
	/// space. It holds the page and pyramid animation flags, all three used pieces and the taken
	/// jack piece, which is the set the 3_1 tests use to reach the axes state.
	/// </summary>
	const string AllPieces = "Map_3_3_Page_12_Animation Map_3_3_Animation Use_item_3_5_king_piece Use_item_3_1_jack_piece Use_item_3_6_queen_piece Get_item_3_1_jack_piece";

	//==================================================================================
	// Room 3_1
	[Fact]
	public void Room3_1_DemianEntersWithTheStoryLineOnceAndTheHowlStopsOnLeaving()
	{
		// No flags are given, so the opening story plays; the flag it sets is what keeps the later
		// re-entry silent.
		using (Play play = At("Demian", "3_1"))
		{
			// Music, howl and the first story line must arrive in this order as one block on
			// entry.
			Assert.Contains("music BGS_floor3_yewbic_ambience07_internal\nsound sound_3_01_howl\nCenterMessage: text_3_1_1", play.Screen);
			Assert.Contains("MessagePopup: (ui_gameplay_demian1_hate) text_3_1_2", play.Run("tap"));
			Assert.Equal("Y", play.Info.GetStringData("Map_3_1_Start_Anim"));
			// The tap closes the last popup before the move; the howl is stopped on leaving 3_1.
			Assert.Contains("sound sound_3_01_howl stopped", play.Run("tap", "room 3_2"));
			// Map_3_1_Start_Anim was set by the first entry, so coming back does not replay the
			// story line.
			Assert.DoesNotContain("text_3_1_1", play.Run("room 3_1"));
		}
	}

	[Fact]
	public void Room3_1_JackPieceShowsAfterThe3_3PageAndIsTakenOnce()
	{
		// Map_3_1_Start_Anim skips the opening story, and the 3_3 page flag is what makes the
		// piece visible.
		using (Play play = At("Demian", "3_1", "Map_3_1_Start_Anim Map_3_3_Page_12_Animation"))
		{
			Assert.Contains("mPieceObj shown", play.Screen);
			Assert.Contains("MessagePopup: text_3_1_7", play.Run("act Piece"));
			// Choosing option 1 declines, so nothing enters the item bar and the offer stays
			// available.
			Assert.DoesNotContain("ItemBar", play.Run("tap", "pick 1"));
			// A second act goes through the same message, then the get-or-nothing choice.
			Assert.Contains("ActionPopup: 0) sys_event_item_get  1) sys_event_nothing", play.Run("act Piece", "tap"));
			Assert.Contains("ItemBar: +item_3_1_jack_piece", play.Run("pick 0"));
			Assert.Equal("Y", play.Info.GetStringData("Get_item_3_1_jack_piece"));
			// Once Get_item_3_1_jack_piece is set, acting on Piece shows nothing and re-entering
			// no longer shows the piece.
			Assert.DoesNotContain("Popup", play.Run("act Piece"));
			Assert.DoesNotContain("mPieceObj", play.Run("room 3_2", "room 3_1"));
		}
	}

	[Fact]
	public void Room3_1_AllThreePiecesChangeTimeOnceAndShowTheAxes()
	{
		// Queen and jack flags are missing here, so the time change does not play and tile 3_4
		// keeps its EVENT type.
		using (Play play = At("Demian", "3_1", "Map_3_1_Start_Anim Map_3_3_Page_12_Animation Map_3_3_Animation Use_item_3_5_king_piece"))
		{
			Assert.DoesNotContain("text_3_1_9", play.Screen);
			Assert.Equal("EVENT", GameObject.Find("mTile_3_4_Event").GetComponent<csItemHaveEvent>().mEventType);
		}
		using (Play play = At("Demian", "3_1", "Map_3_1_Start_Anim " + AllPieces))
		{
			// The (1/2) suffix marks a two-page center message; the axes appear right after its
			// first page.
			Assert.Contains("CenterMessage: text_3_1_9 (1/2)\nmAxeObj_0 shown\nmAxeObj_1 shown", play.Screen);
			Assert.Contains("CenterMessage: text_3_1_10 (2/2)", play.Run("tap"));
			Assert.Contains("MessagePopup: (ui_gameplay_demian1_hate) text_3_1_11", play.Run("tap"));
			Assert.Equal("Y", play.Info.GetStringData("Map_3_Pyramid_State"));
			// Map_3_Pyramid_State now suppresses the time-change text on re-entry, while the axes
			// are still shown.
			string again = play.Run("tap", "room 3_2", "room 3_1");
			Assert.DoesNotContain("text_3_1_9", again);
			Assert.Contains("mAxeObj_1 shown", again);
		}
	}

	[Fact]
	public void Room3_1_AxeKillsTheHeroOnItsRow()
	{
		// The axes' row, path and speed are Inspector values; unset, the axe swings on row 0 between x 0 and 0.8.
		using (Play play = At("Demian", "3_1", "Map_3_1_Start_Anim Map_3_Pyramid_State " + AllPieces))
		{
			// With Map_3_Pyramid_State already set, entry skips the story and starts the axe sound
			// at once.
			Assert.Contains("sound sound_3_11_218949_SOUNDDOGS_ax", play.Screen);
			// From the entry tile (5, 5), left 3 gives (2, 5) and up 5 gives (2, 0), which puts
			// the hero on the axes' row 0.
			string walk = play.Run("left 3", "up 5");
			Assert.Contains("Hero at (2, 0) facing UP", walk);
			Assert.Contains("Hero dies (Default)", walk);
			// After the death, three seconds of waiting return the game to the title.
			Assert.Contains("back at the title", play.Run("wait 3"));
		}
	}

	[Fact]
	public void Room3_1_TileAnimWithTheJokerTellsTheStoryThenSlamsTheExitOnce()
	{
		using (Play play = At("Demian", "3_1", "Map_3_1_Start_Anim"))
			Assert.DoesNotContain("Popup", play.Run("trigger TileAnim"));
		using (Play play = At("Demian", "3_1", "Map_3_1_Start_Anim Get_item_3_5_joker"))
		{
			// With the joker taken, the trigger runs a four-popup story; each tap advances one
			// popup.
			Assert.Contains("CenterMessage: text_3_1_1", play.Run("trigger TileAnim"));
			Assert.Contains("MessagePopup: (ui_gameplay_demian1_basic) text_3_1_3", play.Run("tap"));
			Assert.Contains("MessagePopup: text_3_1_4", play.Run("tap"));
			Assert.Contains("MessagePopup: (ui_gameplay_demian1_hate) text_3_1_5", play.Run("tap"));
			// The story plays once; a second trigger stays silent.
			Assert.DoesNotContain("Popup", play.Run("tap", "trigger TileAnim"));
			// Setting the flag in place, without reloading, moves the same tile to its door-slam
			// branch.
			play.Info.SetStringData("Map_3_3_Animation", "Y");
			Assert.Contains("sound sound_3_103_door_slam\nTrackingCameraBase animates Shake\nMessagePopup: (ui_gameplay_demian1_hate) text_3_1_6", play.Run("trigger TileAnim"));
			// The slam also plays only once.
			Assert.DoesNotContain("Popup", play.Run("tap", "trigger TileAnim"));
		}
	}

	[Fact]
	public void Room3_1_PriscillaWithTheFourShardsUsesTheSledgehammerAndHearsWhispers()
	{
		// All four mirror shard flags plus a held sledgehammer make Priscilla's entry use the
		// hammer at once.
		using (Play play = At("Priscilla", "3_1", "Get_item_2_10_mirror_Y Get_item_2_8_mirror_W Get_item_2_7_mirror_G Get_item_1_8_mirror_N", "item_3_7_sledgehammer"))
		{
			// The hammer leaves the item bar before the message, and the whisper loop starts
			// before the axes show.
			Assert.Contains("music BGM_floor_3\nItemBar: -item_3_7_sledgehammer\nMessagePopup: text_3_1_12\nsound sound_0_100_whisper_loop\nmAxeObj_0 shown\nmAxeObj_1 shown", play.Screen);
			Assert.Contains("MessagePopup: (ui_gameplay_priscilla2_basic) text_3_1_11", play.Run("tap"));
			Assert.Equal("Y", play.Info.GetStringData("Use_item_3_7_sledgehammer"));
			// The whisper loop stops when leaving and starts again on re-entry, while the entry
			// message is not repeated.
			Assert.Contains("sound sound_0_100_whisper_loop stopped", play.Run("tap", "room 3_2"));
			string again = play.Run("room 3_1");
			Assert.DoesNotContain("text_3_1_1", again);
			Assert.Contains("sound sound_0_100_whisper_loop", again);
		}
	}

	[Fact]
	public void Room3_1_UpDoorIsLocked()
	{
		using (Play play = At("Demian", "3_1", "Map_3_1_Start_Anim"))
		{
			// The lock sound comes before the closed-door message; a tap adds Demian's own line.
			Assert.Contains("sound sound_0_19_door_lock_already\nMessagePopup: sys_event_close1", play.Run("act UpDoor"));
			Assert.Contains("MessagePopup: (ui_gameplay_demian1_upset) text_3_1_8", play.Run("tap"));
		}
	}

	//==================================================================================
	// Room 3_2
	[Fact]
	public void Room3_2_DemianFindsTheCardBedAndPathAsLeft()
	{
		// The card shows from Use_item_3_5_joker alone.
		using (Play play = At("Demian", "3_2", "Use_item_3_5_joker"))
			Assert.Contains("mShowCardObj shown", play.Screen);
		// Map_3_3_Animation shows the bed and pyramid piece 0 and makes the bed tile walkable.
		using (Play play = At("Demian", "3_2", "Map_3_3_Animation"))
		{
			Assert.Contains("mShowBedObj shown\nmPyramidObj_0 shown", play.Screen);
			Assert.True(GameObject.Find("mBedTileInfo_0").GetComponent<csTileInfo>().mEnableMove);
		}
		// Adding the used jack piece also shows pyramid piece 2.
		using (Play play = At("Demian", "3_2", "Map_3_3_Animation Use_item_3_1_jack_piece"))
			Assert.Contains("mPyramidObj_2 shown", play.Screen);
	}

	[Fact]
	public void Room3_2_PriscillaFindsTheChangedRoomAndOtherSigns()
	{
		// Priscilla's room shows the bed, card and pyramid piece 2 on entry, and tile 11_3 is
		// unlocked.
		using (Play play = At("Priscilla", "3_2", "Get_item_1_5_magic_stone"))
		{
			Assert.Contains("music BGM_floor_3\nmShowBedObj shown\nmShowCardObj shown\nmPyramidObj_2 shown", play.Screen);
			Assert.Equal("UNLOCK", GameObject.Find("mTile_11_3_Event").GetComponent<csItemHaveEvent>().mEventState);
			Assert.Contains("MessagePopup: text_3_2_15", play.Run("act mChange_Pr_InfoMsg_0"));
			Assert.Contains("MessagePopup: text_3_2_16", play.Run("tap", "act mChange_Pr_InfoMsg_1"));
		}
	}

	[Fact]
	public void Room3_2_BedHoldsKeyUForPriscilla()
	{
		// Demian only gets a message from the bed.
		using (Play play = At("Demian", "3_2"))
			Assert.Contains("MessagePopup: text_3_2_12", play.Run("act Bed"));
		using (Play play = At("Priscilla", "3_2"))
		{
			// Priscilla's bed runs what, confirm, a line reused from room 3_3, then the key offer;
			// after the key is taken, acting gives text_3_3_14.
			Assert.Contains("MessagePopup: sys_event_what", play.Run("act Bed"));
			Assert.Contains("ActionPopup: 0) sys_event_confirmation  1) sys_event_nothing", play.Run("tap"));
			Assert.Contains("MessagePopup: text_3_3_19", play.Run("pick 0"));
			Assert.Contains("ItemBar: +item_3_2_Key_U", play.Run("tap", "pick 0"));
			Assert.Contains("MessagePopup: text_3_3_14", play.Run("act Bed"));
		}
	}

	[Fact]
	public void Room3_2_JokerBreaksTheCardForTheScaleRoomKey()
	{
		using (Play play = At("Demian", "3_2", "", "item_3_5_joker"))
		{
			// Acting first gives the card sound and hint; using the joker then consumes it.
			Assert.Contains("sound sound_6_28_card\nMessagePopup: text_3_2_3", play.Run("act Card"));
			Assert.Contains("ItemBar: -item_3_5_joker\nCenterMessage: text_3_2_2", play.Run("tap", "use Card item_3_5_joker"));
			Assert.Contains("sound sound_1_35_wood_toy_ca_2\nmShowObj shown\nMessagePopup: text_3_2_5", play.Run("tap"));
			// Picking 1 declines the key; acting again goes straight back to the offer text_3_2_5.
			Assert.DoesNotContain("ItemBar", play.Run("tap", "pick 1"));
			Assert.Contains("MessagePopup: text_3_2_5", play.Run("act Card"));
			Assert.Contains("MessagePopup: text_3_2_6\nItemBar: +item_3_2_scale_room_key", play.Run("tap", "pick 0"));
			// After the key is taken the card gives text_3_2_4, the line Priscilla gets from the
			// start.
			Assert.Contains("MessagePopup: text_3_2_4", play.Run("tap", "act Card"));
		}
		using (Play play = At("Priscilla", "3_2"))
			Assert.Contains("MessagePopup: text_3_2_4", play.Run("act Card"));
	}

	[Fact]
	public void Room3_2_MirrorGivesPriscillaAFurtherLine()
	{
		using (Play play = At("Demian", "3_2"))
		{
			// Demian's mirror gives one popup only; the tap leaves nothing more.
			Assert.Contains("sound sound_4_24_mirror_fine\nMessagePopup: text_3_2_10", play.Run("act Mirror"));
			Assert.DoesNotContain("Popup", play.Run("tap"));
		}
		using (Play play = At("Priscilla", "3_2"))
			Assert.Contains("MessagePopup: (ui_gameplay_priscilla2_basic) text_3_2_17", play.Run("act Mirror", "tap"));
	}

	[Fact]
	public void Room3_2_PictureIsSeenByDemianAndTakenByPriscilla()
	{
		using (Play play = At("Demian", "3_2"))
			Assert.Contains("sound sound_3_02_gynation_paper2\nImagePopup: [Atlas_UI_Image_2/ui_play_im5_1]", play.Run("act Picture"));
		// After Map_3_3_Animation the picture no longer responds for Demian.
		using (Play play = At("Demian", "3_2", "Map_3_3_Animation"))
			Assert.DoesNotContain("Popup", play.Run("act Picture"));
		using (Play play = At("Priscilla", "3_2"))
		{
			Assert.Contains("MessagePopup: (ui_gameplay_priscilla2_basic) text_3_2_18", play.Run("act Picture"));
			Assert.Contains("ImagePopup: [Atlas_UI_Image_2/ui_play_im5_1]", play.Run("tap"));
			// The album flag is kept in csPlayerSecure, not in play.Info, so it is read there.
			Assert.Equal("Y", csPlayerSecure.GetInstance().GetString("Album_Image_13"));
			Assert.Contains("MessagePopup: (ui_gameplay_priscilla2_basic) sys_event_c2\nItemBar: +item_3_2_girl_picture", play.Run("tap"));
			// The picture is taken once; acting again shows nothing.
			Assert.DoesNotContain("Popup", play.Run("tap", "act Picture"));
		}
	}

	[Fact]
	public void Room3_2_PyramidAnnouncesTheOpeningOnceAllPiecesAreIn()
	{
		using (Play play = At("Demian", "3_2", "", "item_3_3_coin"))
		{
			Assert.Contains("sound sound_3_04_magic4\nMessagePopup: text_3_2_7", play.Run("act Pyramid"));
			// Before the piece flags are set, the coin does nothing at the pyramid.
			Assert.DoesNotContain("Popup", play.Run("tap", "use Pyramid item_3_3_coin"));
			// The three piece flags are set in place, so the next use of the coin takes the
			// opening branch.
			play.Info.SetStringData("Use_item_3_5_king_piece", "Y");
			play.Info.SetStringData("Use_item_3_6_queen_piece", "Y");
			play.Info.SetStringData("Use_item_3_1_jack_piece", "Y");
			Assert.Contains("sound sound_0_17_door_lock_open\nMessagePopup: sys_event_open2", play.Run("use Pyramid item_3_3_coin"));
			// PyramidMsgState records that the opening was shown, and further coin use stays
			// silent.
			Assert.Equal("Y", play.Info.GetStringData("PyramidMsgState"));
			Assert.DoesNotContain("Popup", play.Run("tap", "use Pyramid item_3_3_coin"));
		}
		using (Play play = At("Priscilla", "3_2"))
			Assert.Contains("MessagePopup: text_3_2_14", play.Run("act Pyramid"));
	}

	//==================================================================================
	// Room 3_3
	[Fact]
	public void Room3_3_AfterThePyramidAnimationTheBoardChangesAndDemianSpeaksOnce()
	{
		using (Play play = At("Demian", "3_3", "Map_3_3_Animation"))
		{
			// Keypad is hidden and a two-page Demian message starts on entry after
			// Map_3_3_Animation.
			Assert.Contains("mShowObj shown\nmEmptyPyramidObj shown\nKeyPad hidden\nMessagePopup: (ui_gameplay_demian1_basic) sys_event_c1 (1/2)", play.Screen);
			Assert.Contains("MessagePopup: (ui_gameplay_demian1_basic) text_3_3_11 (2/2)", play.Run("tap"));
			// Showing that message sets the page flag, and the move tiles switch walkability.
			Assert.Equal("Y", play.Info.GetStringData("Map_3_3_Page_12_Animation"));
			Assert.True(GameObject.Find("mMoveTile_0").GetComponent<csTileInfo>().mEnableMove);
			Assert.False(GameObject.Find("mNoMoveTile_0").GetComponent<csTileInfo>().mEnableMove);
		}
		// With the page flag already set and the king piece used, the lit pyramid shows and no
		// popup plays.
		using (Play play = At("Demian", "3_3", "Map_3_3_Animation Map_3_3_Page_12_Animation Use_item_3_5_king_piece"))
		{
			Assert.Contains("mLightPyramidObj shown", play.Screen);
			Assert.DoesNotContain("Popup", play.Screen);
		}
	}

	[Fact]
	public void Room3_3_ExitDoorOpensWithTheChainOrTheScaleRoomKeyAndTracesStay()
	{
		// The chain flag opens the 3_8 door; adding Map_3_3_Animation_Second closes it again.
		using (Play play = At("Demian", "3_3", "Map_3_3_Animation Map_3_3_Page_12_Animation Get_item_2_6_chain"))
			Assert.Contains("mTile_3_8_Event: the door is open", play.Run("act mTile_3_8_Event"));
		using (Play play = At("Demian", "3_3", "Map_3_3_Animation Map_3_3_Page_12_Animation Get_item_2_6_chain Map_3_3_Animation_Second"))
			Assert.DoesNotContain("door is open", play.Run("act mTile_3_8_Event"));
		// The used scale room key opens the same door, and the mirror and blood traces show from
		// their own flags.
		using (Play play = At("Demian", "3_3", "Use_item_3_2_scale_room_key BrokenMirrorState Map_3_3_BloodEffect"))
		{
			Assert.Contains("mBrokenMirrorObj shown", play.Screen);
			Assert.Contains("mBloodObj shown", play.Screen);
			Assert.Contains("mTile_3_8_Event: the door is open", play.Run("act mTile_3_8_Event"));
		}
		using (Play play = At("Priscilla", "3_3"))
			Assert.Contains("music BGM_floor_3\nmBrokenMirrorObj shown\nmShowObj shown\nmLightPyramidObj shown", play.Screen);
	}

	[Fact]
	public void Room3_3_BandageRevealsBloodOnce()
	{
		using (Play play = At("Demian", "3_3"))
		{
			// The first act shows the message; the tap reveals the blood and sets
			// Map_3_3_BloodEffect.
			Assert.Contains("sound sound_3_97_bandage\nMessagePopup: text_3_3_9", play.Run("act Bandage"));
			Assert.Contains("mShowObj shown", play.Run("tap"));
			Assert.Equal("Y", play.Info.GetStringData("Map_3_3_BloodEffect"));
			// Once the flag is set, the bandage gives a center message instead.
			Assert.Contains("CenterMessage: text_3_3_10", play.Run("act Bandage"));
		}
	}

	[Fact]
	public void Room3_3_BedHoldsKeyEForPriscilla()
	{
		using (Play play = At("Demian", "3_3"))
			Assert.Contains("sound sound_1_69_bed\nMessagePopup: text_3_3_6", play.Run("act Bed"));
		// After both animation flags, Demian's bed gives a different line.
		using (Play play = At("Demian", "3_3", "Map_3_3_Animation Map_3_3_Page_12_Animation"))
			Assert.Contains("MessagePopup: text_3_3_18", play.Run("act Bed"));
		using (Play play = At("Priscilla", "3_3"))
		{
			Assert.Contains("MessagePopup: sys_event_what", play.Run("act Bed"));
			// Four commands run what, confirm, the bed line and the key offer for Priscilla.
			Assert.Contains("ItemBar: +item_3_3_Key_E", play.Run("tap", "pick 0", "tap", "pick 0"));
			Assert.Contains("MessagePopup: text_3_3_14", play.Run("act Bed"));
		}
	}

	[Fact]
	public void Room3_3_CoinIsPickedUpByDemian()
	{
		using (Play play = At("Demian", "3_3"))
		{
			// The stone sound comes before the center message; the coin offer follows on tap.
			Assert.Contains("sound sound_1_19_hintringer_kicking_a_stone\nCenterMessage: text_3_3_3", play.Run("act Coin"));
			Assert.Contains("MessagePopup: text_3_3_4", play.Run("tap"));
			Assert.Contains("ItemBar: +item_3_3_coin", play.Run("tap", "pick 0"));
			// Once taken, the coin gives only the center message, and the tap leaves nothing.
			Assert.Contains("CenterMessage: text_3_3_3", play.Run("act Coin"));
			Assert.DoesNotContain("Popup", play.Run("tap"));
		}
		using (Play play = At("Priscilla", "3_3"))
			Assert.Contains("CenterMessage: text_3_3_15", play.Run("act Coin"));
	}

	[Fact]
	public void Room3_3_PyramidTakesTheKingPiece()
	{
		// Before the animations the 3_3 pyramid reuses the 3_2 pyramid line.
		using (Play play = At("Demian", "3_3"))
			Assert.Contains("MessagePopup: text_3_2_7", play.Run("act Pyramid"));
		using (Play play = At("Demian", "3_3", "Map_3_3_Animation Map_3_3_Page_12_Animation", "item_3_5_king_piece"))
		{
			Assert.Contains("MessagePopup: text_3_3_13", play.Run("act Pyramid"));
			// Using the king piece shows the object, consumes the piece and opens in that order.
			Assert.Contains("mShowObj shown\nItemBar: -item_3_5_king_piece\nMessagePopup: sys_event_open2", play.Run("tap", "use Pyramid item_3_5_king_piece"));
			Assert.Contains("MessagePopup: text_3_2_14", play.Run("tap", "act Pyramid"));
		}
	}

	[Fact]
	public void Room3_3_UpDoorOpensWithTheScaleRoomKey()
	{
		using (Play play = At("Demian", "3_3", "", "item_3_2_scale_room_key"))
		{
			// The locked door gives a close message; using the key opens it and consumes it.
			Assert.Contains("MessagePopup: sys_event_close1", play.Run("act UpDoor"));
			Assert.Contains("sound sound_0_17_door_lock_open\nItemBar: -item_3_2_scale_room_key", play.Run("tap", "use UpDoor item_3_2_scale_room_key"));
			Assert.Contains("csTileEvent_3_3_UpDoor: the door is open", play.Run("act UpDoor"));
		}
		using (Play play = At("Demian", "3_3", "Map_3_3_Animation Map_3_3_Page_12_Animation"))
		{
			// With both animation flags the door gives Demian's line instead of the lock.
			Assert.Contains("MessagePopup: (ui_gameplay_demian1_hate) text_3_3_12", play.Run("act UpDoor"));
			// Setting Map_3_3_Animation_Second in place returns the door to its locked message.
			play.Info.SetStringData("Map_3_3_Animation_Second", "Y");
			Assert.Contains("MessagePopup: sys_event_close1", play.Run("tap", "act UpDoor"));
		}
	}

	//==================================================================================
	// Rooms 3_4, 3_5, 3_6, 3_10
	[Fact]
	public void Room3_4_ScaleTakesTheChainSilently()
	{
		using (Play play = At("Demian", "3_4", "", "item_2_6_chain"))
		{
			Assert.Contains("MessagePopup: text_3_4_33", play.Run("act Scale"));
			// The chain is consumed with no popup at all, only the item bar change and the flag.
			string used = play.Run("tap", "use Scale item_2_6_chain");
			Assert.Contains("ItemBar: -item_2_6_chain", used);
			Assert.DoesNotContain("Popup", used);
			Assert.Equal("Y", play.Info.GetStringData("Use_item_2_6_chain"));
		}
	}

	[Fact]
	public void Room3_5_BloodyBedHoldsTheKingPieceOrKeyS()
	{
		using (Play play = At("Demian", "3_5"))
			Assert.Contains("sound sound_1_69_bed\nMessagePopup: text_3_5_12", play.Run("act Blood"));
		// Map_3_3_Animation changes the bloody bed from a plain message to the king piece offer.
		using (Play play = At("Demian", "3_5", "Map_3_3_Animation"))
		{
			Assert.Contains("MessagePopup: text_3_5_22", play.Run("act Blood"));
			Assert.Contains("MessagePopup: text_3_5_23", play.Run("tap", "pick 0"));
			Assert.Contains("ItemBar: +item_3_5_king_piece", play.Run("tap", "pick 0"));
			Assert.Contains("MessagePopup: text_3_5_21", play.Run("act Blood"));
		}
		using (Play play = At("Priscilla", "3_5"))
		{
			// Priscilla gets a confirmation path reusing the room 3_3 line, then Key_S.
			Assert.Contains("MessagePopup: sys_event_what", play.Run("act Blood"));
			Assert.Contains("MessagePopup: text_3_3_19", play.Run("tap", "pick 0"));
			Assert.Contains("ItemBar: +item_3_5_Key_S", play.Run("tap", "pick 0"));
			Assert.Contains("MessagePopup: text_3_5_24", play.Run("act Blood"));
		}
	}

	[Fact]
	public void Room3_5_BookIsReadByDemian()
	{
		using (Play play = At("Demian", "3_5"))
		{
			Assert.Contains("sound sound_1_75_book2\nMessagePopup: text_3_5_16", play.Run("act Book"));
			// Demian confirms to read the book; Priscilla gets the opening line only.
			Assert.Contains("ActionPopup: 0) sys_event_confirmation  1) sys_event_nothing", play.Run("tap"));
			Assert.Contains("CenterMessage: text_3_5_17", play.Run("pick 0"));
		}
		using (Play play = At("Priscilla", "3_5"))
		{
			Assert.Contains("MessagePopup: text_3_5_16", play.Run("act Book"));
			Assert.DoesNotContain("Popup", play.Run("tap"));
		}
	}

	[Fact]
	public void Room3_5_DiamondKeyOpensTheDrawersForTheJoker()
	{
		using (Play play = At("Demian", "3_5", "", "item_3_5_diamond_key"))
		{
			Assert.Contains("sound sound_1_33_Chest_of_drawers\nMessagePopup: text_3_5_14", play.Run("act Joker"));
			// Using the diamond key consumes it and gives the joker in one step, followed by a
			// two-page message.
			Assert.Contains("ItemBar: -item_3_5_diamond_key\nItemBar: +item_3_5_joker\nMessagePopup: text_3_5_25 (1/2)", play.Run("tap", "use Joker item_3_5_diamond_key"));
			Assert.Contains("MessagePopup: sys_event_open2 (2/2)", play.Run("tap"));
			// This tap closes the last page before the tile state is read.
			play.Run("tap");
			Assert.Equal("UNLOCK", GameObject.Find("mTile_3_7_Event").GetComponent<csItemHaveEvent>().mEventState);
			Assert.Contains("MessagePopup: text_3_5_15", play.Run("act Joker"));
		}
	}

	[Fact]
	public void Room3_5_ClubKeyBreaksTheMirrorForTheDiamondKeyTail()
	{
		using (Play play = At("Demian", "3_5", "", "item_3_5_club_key"))
		{
			// Acting first shows the mirror hint; the club key then covers the screen black and
			// swaps the key for the diamond key tail.
			Assert.Contains("sound sound_3_43_flower_wither\nCenterMessage: text_3_5_12", play.Run("act Mirror"));
			Assert.Contains("BlackCover shown\nItemBar: -item_3_5_club_key\nItemBar: +item_3_5_diamond_key_tail", play.Run("tap", "use Mirror item_3_5_club_key"));
			// Six seconds of waiting play the break and walk the hero to (4, 5), then the cover
			// lifts.
			Assert.Contains("sound sound_2_83_breaking\nmShowObj shown\nHero walks to (4, 5)", play.Run("wait 6"));
			Assert.Contains("BlackCover hidden\nMessagePopup: text_3_5_11", play.Screen);
			Assert.Equal("Y", play.Info.GetStringData("Map_3_5_Mirror_Event"));
			// After up the hero is still at (4, 5), so the tile above blocks the step and only the
			// facing changes.
			Assert.Contains("Hero at (4, 5) facing UP", play.Run("tap", "up"));
			Assert.Contains("CenterMessage: text_3_5_13", play.Run("act Mirror"));
		}
	}

	[Fact]
	public void Room3_5_PyramidTakesTheQueenPiece()
	{
		using (Play play = At("Demian", "3_5", "Map_3_3_Animation", "item_3_6_queen_piece"))
		{
			// The pyramid here takes the queen piece once; afterwards it shows the 3_2 line.
			Assert.Contains("MessagePopup: text_3_5_19", play.Run("act Pyranid"));
			Assert.Contains("mShowObj shown\nItemBar: -item_3_6_queen_piece", play.Run("tap", "use Pyranid item_3_6_queen_piece"));
			Assert.Contains("MessagePopup: text_3_2_14", play.Run("act Pyranid"));
		}
	}

	[Fact]
	public void Room3_6_ClosetTurnedLeftThreeTimesGivesTheClubKey()
	{
		using (Play play = At("Demian", "3_6", "", "item_3_5_heart_gear"))
		{
			Assert.Contains("MessagePopup: text_3_5_9", play.Run("act Closet"));
			// Using the heart gear opens a right, left or place choice each time the closet is
			// acted on.
			Assert.Contains("ActionPopup: 0) sys_event_right  1) sys_event_left  2) sys_event_place", play.Run("tap", "use Closet item_3_5_heart_gear"));
			// Right, then left three times, does not open the closet.
			Assert.DoesNotContain("sys_event_open1", play.Run("pick 0", "act Closet", "pick 1", "act Closet", "pick 1", "act Closet", "pick 1"));
			// After choosing place, three lefts in a row open it and give the club key.
			Assert.Contains("MessagePopup: sys_event_open1", play.Run("act Closet", "pick 2", "act Closet", "pick 1", "act Closet", "pick 1", "act Closet", "pick 1"));
			Assert.Contains("MessagePopup: text_3_5_8\nItemBar: +item_3_5_club_key", play.Run("tap"));
			Assert.Contains("MessagePopup: text_3_5_10", play.Run("tap", "act Closet"));
		}
	}

	[Fact]
	public void Room3_6_GreedSlotRefusesAWrongPiece()
	{
		using (Play play = At("Demian", "3_6", "", "item_3_6_puzzle_R"))
		{
			Assert.Contains("sound sound_1_49_3door\nMessagePopup: text_3_6_2", play.Run("act Greed"));
			// A wrong piece is refused with an error sound and stays in the bag, count 1.
			Assert.Contains("sound sound_0_33_UI_X\nMessagePopup: text_3_6_11", play.Run("tap", "use Greed item_3_6_puzzle_R"));
			Assert.Equal(1, play.Info.GetItemCount("item_3_6_puzzle_R"));
		}
		using (Play play = At("Priscilla", "3_6"))
			Assert.Contains("MessagePopup: text_3_6_10", play.Run("act Greed"));
	}

	[Fact]
	public void Room3_6_TrowelIsTakenFromTheDrawer()
	{
		using (Play play = At("Demian", "3_6"))
		{
			Assert.Contains("sound sound_3_102_3_drawer\nMessagePopup: text_3_5_4", play.Run("act Trowel"));
			// The trowel is taken once; a second act shows nothing, and Priscilla gets a different
			// line.
			Assert.Contains("ItemBar: +item_3_5_trowel", play.Run("tap", "pick 0"));
			Assert.DoesNotContain("Popup", play.Run("act Trowel"));
		}
		using (Play play = At("Priscilla", "3_6"))
			Assert.Contains("MessagePopup: text_3_5_5", play.Run("act Trowel"));
	}

	[Fact]
	public void Room3_10_ExitTurnsTheCameraToTheHeroWithFloorMusic()
	{
		using (Play play = At("Demian", "3_10"))
			Assert.Contains("room 3_10\ncamera turns to Hero\nmusic BGM_floor_3", play.Screen);
	}

	//==================================================================================
	// Rooms 6_4, 6_5
	[Fact]
	public void Room6_4_BaphometKillsAGrabBeforeTheLifeFlowerAndGivesTheMaceAfter()
	{
		using (Play play = At("Demian", "6_4", "", "item_6_3_life_flower"))
		{
			Assert.Contains("MessagePopup: text_6_4_1", play.Run("act Baphomet"));
			// Taking from Baphomet before giving the life flower plays the sword attack and kills
			// the hero.
			Assert.Contains("CenterMessage: text_6_4_2", play.Run("tap", "pick 0"));
			Assert.Contains("sound sound_6_37_qubodup_swosh_sword_swing\nmBaphometAnim animates Attack\nHero dies (Default)", play.Run("tap"));
			Assert.Contains("back at the title", play.Run("wait 3"));
			// Continue reloads after the death, with the life flower still held.
			play.Start("Continue");
			// Using the flower consumes it, empties the animation and leads to the mace offer.
			Assert.Contains("ItemBar: -item_6_3_life_flower\nmBaphometAnim animates Empty\nMessagePopup: text_6_4_5", play.Run("use Baphomet item_6_3_life_flower"));
			Assert.Contains("ItemBar: +item_6_4_mace", play.Run("tap", "pick 0"));
			Assert.DoesNotContain("Popup", play.Run("act Baphomet"));
		}
	}

	[Fact]
	public void Room6_4_BoxKeyOpensTheBoxForTheCureFlowerAndABookPiece()
	{
		using (Play play = At("Priscilla", "6_4", "", "item_6_1_box_key"))
		{
			Assert.Contains("sound sound_2_33_box_lock\nMessagePopup: text_6_4_3", play.Run("act Box"));
			Assert.Contains("sound sound_6_13_dymewiz_locking\nmOpenBoxObj shown\nMessagePopup: text_6_4_4\nItemBar: -item_6_1_box_key", play.Run("tap", "use Box item_6_1_box_key"));
			// Picking 1 declines, so no item is given and the box keeps its offer.
			Assert.DoesNotContain("ItemBar", play.Run("tap", "pick 1"));
			Assert.Contains("MessagePopup: text_6_4_4", play.Run("act Box"));
			// Accepting gives both items in one step, and the box then shows nothing more.
			Assert.Contains("ItemBar: +item_6_4_cure_flower\nItemBar: +item_6_1_book_piece", play.Run("tap", "pick 0"));
			Assert.DoesNotContain("Popup", play.Run("act Box"));
		}
	}

	[Fact]
	public void Room6_5_GlassBottleIsFilledAtTheBloodPool()
	{
		using (Play play = At("Demian", "6_5", "", "item_6_2_glass_bottle"))
		{
			Assert.Contains("sound sound_1_12_quistard_waterdrop\nMessagePopup: text_6_5_2", play.Run("act Blood"));
			// Using the bottle consumes it first; the filled bottle is added only after the next
			// tap.
			Assert.Contains("sound sound_6_10_bongmoth_blood_bottle2\nItemBar: -item_6_2_glass_bottle\nMessagePopup: text_6_5_3", play.Run("tap", "use Blood item_6_2_glass_bottle"));
			Assert.Contains("ItemBar: +item_6_5_blood_glass", play.Run("tap"));
		}
	}

	[Fact]
	public void Room6_5_PickIsTakenOnce()
	{
		using (Play play = At("Demian", "6_5"))
		{
			Assert.Contains("MessagePopup: text_6_5_1", play.Run("act Pick"));
			// The pick is taken once; acting again shows nothing.
			Assert.Contains("ItemBar: +item_6_5_pick", play.Run("tap", "pick 0"));
			Assert.DoesNotContain("Popup", play.Run("act Pick"));
		}
	}
}
