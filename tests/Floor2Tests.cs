/*
 * Plays saved games through floor 2's rooms and checks the transcript each command prints. Each
 * test loads a hero into a room through At, then feeds commands to Run and checks the result with
 * Has. Screen holds what entry printed, and play.Info holds the story flags. Unlike Floor1Tests,
 * Has checks each expected line on its own, so most checks here do not fix the order of effects.
 * Flags and items are passed as comma-joined lists. Several tests edit play.Info while playing, or
 * call SaveData and then Start("Continue"), to check what a room rebuilds from its flags.
 */
using System;
using Xunit;

// Floor 2 (rooms 2_1 .. 2_11): what its room scripts, tile events, chases and traps offer the player.
public class Floor2Tests
{
	/// <summary>A save of _hero in _room at tile (5,5) with the flags set to "Y" and one of each item, continued.</summary>
	static Play At(string _hero, string _room, string _flags = "", string _items = "")
	{
		// Flags and items default to empty strings. Every call in this class joins several names
		// with commas, as in "Demian_Map_2_1_Start,Use_item_2_4_art_knife", without the "=Y"
		// suffix that Floor1Tests spells out.
		return Play.Saved(_hero, _room, _flags, _items);
	}

	/// <summary>
	/// Asserts that every expected line occurs somewhere in the screen text. Lines may appear in
	/// any order and with other output between them. The first missing line fails the test, and an
	/// empty list checks nothing.
	/// </summary>
	static void Has(string _screen, params string[] _lines)
	{
		foreach (string line in _lines)
			Assert.Contains(line, _screen);
	}

	//==================================================================================
	// Room 2_1
	[Fact]
	public void DemiansFirstEntryInto2_1PlaysTheRatScene()
	{
		// With no flags, Demian's first entry hides the KeyPad and starts the rat scene. The later
		// 2_1 tests pass Demian_Map_2_1_Start, and their entry does not check this scene.
		using (Play play = At("Demian", "2_1"))
		{
			Has(play.Screen, "KeyPad hidden", "MessagePopup: (ui_gameplay_demian1_basic) text_2_1_1");
			// The tap starts the rat's first move, with its squeak.
			Has(play.Run("tap"), "sound sound_2_03_rat_squeak", "mRatAnimObj animates Move_1");
			// Firing Rat_Move_1_End and waiting a second covers the screen and shows a two-message
			// story page.
			Has(play.Run("trigger Rat_Move_1_End", "wait 1"), "BlackCover shown", "StoryPopup: [Atlas_UI_Image_4/ui_play_im4] StringKeyMessage55: text_2_1_2 / StringKeyMessage55: text_2_1_3");
			// After the story, the cover lifts and the rat starts its second move.
			Has(play.Run("tap", "wait 1.5"), "BlackCover hidden", "mRatAnimObj animates Move_2");
			// The same end trigger, fired after the second move, gives Demian's angry line
			// instead.
			Has(play.Run("trigger Rat_Move_1_End"), "MessagePopup: (ui_gameplay_demian1_angry) text_2_1_4");
		}
	}

	[Fact]
	public void Room2_1ShowsTheCutPictureHeartbeatAndOpenRecordPlayer()
	{
		// These flags mark the cut picture, the solved record dial and the second doll of 2_2 as
		// done. Entry then rebuilds all of them and adds the open record player and the ivy.
		using (Play play = At("Demian", "2_1", "Demian_Map_2_1_Start,Use_item_2_4_art_knife,Map_2_1_Animation_Type_1_Success,Map_2_2_Donw_Doll_Anim_2"))
		{
			Has(play.Screen, "mKnifePictureObj shown", "MessagePopup: (ui_gameplay_demian1_hate) sys_event_c2", "sound sound_2_08_flowerpot_drop", "mOpenRecodeObj shown", "mIvyObj shown");
			// The tap after the first line plays the heartbeat under a red background.
			Has(play.Run("tap"), "sound sound_2_05_heartbeat", "mRedBgObj shown");
			// One second later the red fades and control returns.
			Has(play.Run("wait 1"), "mRedBgObj hidden", "KeyPad shown");
		}
	}

	[Fact]
	public void IvyWithersAndTheFallenIvyGivesTheBoxKey()
	{
		// The ivy withers when touched, and the fallen ivy then offers the catcher-room box key.
		using (Play play = At("Demian", "2_1", "Demian_Map_2_1_Start"))
		{
			Has(play.Run("act Ivy"), "sound sound_3_43_flower_wither", "MessagePopup: text_2_1_8");
			Has(play.Run("tap", "act IvyFall"), "MessagePopup: sys_event_what");
			Has(play.Run("tap", "pick 0"), "ItemBar: +item_2_1_catcher_room_box_key");
			// The hero faces the fallen ivy's tile, now open, and steps on it.
			Has(play.Run(play.mHost.mHero.mCharacterDirection.ToLower()), "Hero at (3, 2)");
		}
	}

	[Fact]
	public void TheNextDoorOpensWithTheThirdFloorKey()
	{
		using (Play play = At("Demian", "2_1", "Demian_Map_2_1_Start", "item_2_6_3floor_key"))
		{
			// The locked-door sound and the closed message show that the door is locked.
			Has(play.Run("act NextDoor"), "sound sound_0_19_door_lock_already", "MessagePopup: sys_event_close1");
			// Using the floor-3 key removes it from the bar.
			Has(play.Run("tap", "use NextDoor item_2_6_3floor_key"), "ItemBar: -item_2_6_3floor_key");
			// After the unlock, acting reports the open door through the tile-event object.
			Has(play.Run("act NextDoor"), "csTileEvent_2_1_NextDoor: the door is open");
		}
	}

	[Fact]
	public void ThePictureReadsAndTheArtKnifeCutsItForTheWhiteKing()
	{
		// The picture is read first, and is then cut with the art knife given by the easel of 2_4.
		using (Play play = At("Demian", "2_1", "Demian_Map_2_1_Start", "item_2_4_art_knife"))
		{
			Has(play.Run("act Picture"), "sound sound_1_31_frame", "MessagePopup: text_2_1_6");
			Has(play.Run("tap"), "ActionPopup: 0) sys_event_read  1) sys_event_nothing");
			Has(play.Run("pick 0"), "CenterMessage: text_2_1_7");
			Has(play.Run("tap", "use Picture item_2_4_art_knife"), "sound sound_2_06_art_cut", "mShowPictureObj shown", "ItemBar: -item_2_4_art_knife", "MessagePopup: text_2_1_9");
			// The tap after text_2_1_9 gives the white king, and the same Run then prints a move
			// to room 5_3.
			Has(play.Run("tap"), "ItemBar: +item_2_1_white_king", "room 5_3");
		}
	}

	[Fact]
	public void TheRecordDialOpensOnThreeRightsAndFourLeftsForTheDagger()
	{
		// The marble placed on the record player opens a dial with three choices: right (0), left
		// (1) and place (2).
		using (Play play = At("Demian", "2_1", "Demian_Map_2_1_Start", "item_2_1_magic_marble"))
		{
			Has(play.Run("act Recode"), "sound sound_2_02_stone_on_stone", "MessagePopup: text_2_1_5");
			Has(play.Run("tap", "use Recode item_2_1_magic_marble"), "mUseItemObj shown", "ItemBar: -item_2_1_magic_marble", "ActionPopup: 0) sys_event_right  1) sys_event_left  2) sys_event_place");
			// The dial is turned three times right (pick 0) and four times left (pick 1). It is
			// acted on again before each turn.
			string turns = play.Run("pick 0", "act Recode", "pick 0", "act Recode", "pick 0", "act Recode", "pick 1", "act Recode", "pick 1", "act Recode", "pick 1", "act Recode", "pick 1");
			// The seventh turn opens the lock and starts a two-page message.
			Has(turns, "sound sound_0_17_door_lock_open", "MessagePopup: sys_event_open1 (1/2)");
			Has(play.Run("tap"), "MessagePopup: text_2_1_10 (2/2)");
			Has(play.Run("tap"), "ItemBar: +item_2_1_dagger");
			// The up dolls of 2_2 are gone: the marble comes back.
			play.Info.SetStringData("Map_2_2_Donw_Doll_Anim_2", "Y");
			// The next act on the record player gives the marble back, with its own sound and
			// line.
			Has(play.Run("act Recode"), "sound sound_2_42_pick_up_set_down", "MessagePopup: text_2_1_11", "ItemBar: +item_2_1_magic_marble");
		}
	}

	[Fact]
	public void PriscillaOnlyGetsLinesFromTheThingsOf2_1()
	{
		// Checks that Priscilla only gets lines from the ivy, the door, the picture and the record
		// player, never the items Demian takes here.
		using (Play play = At("Priscilla", "2_1"))
		{
			Has(play.Screen, "music BGM_Mozart_Piano_Concerto_No23_In_A_Major_K488_Adagio");
			Has(play.Run("act Ivy"), "MessagePopup: text_2_1_12");
			Has(play.Run("tap", "act NextDoor"), "MessagePopup: sys_event_close1");
			Has(play.Run("tap", "act Picture"), "MessagePopup: text_2_1_13");
			Has(play.Run("tap", "act Recode"), "MessagePopup: text_2_1_14");
		}
	}

	[Fact]
	public void TheRabbitDollWhispersIn2_1()
	{
		// With the rabbit doll taken, 2_1 opens with a looping whisper, a red background and
		// text_2_1_17.
		using (Play play = At("Priscilla", "2_1", "Get_item_2_7_rabbit_doll"))
			Has(play.Screen, "sound sound_0_100_whisper_loop", "mRedBgObj shown", "MessagePopup: text_2_1_17");
	}

	//==================================================================================
	// Chases
	[Fact]
	public void TheRatFollowsDemianFrom2_3Into2_1()
	{
		// The floor-3 key and the skipped rat scene are the flags that let FollowMonster start the
		// rat's chase in 2_3.
		using (Play play = At("Demian", "2_3", "Get_item_2_6_3floor_key,Demian_Map_2_1_Start"))
		{
			Has(play.Run("trigger FollowMonster"), "music BGM_monster", "sound sound_2_10_rat_monster_walk");
			// The chase is recorded in Map_2_3_FollowMonster.
			Assert.Equal("Y", play.Info.GetStringData("Map_2_3_FollowMonster"));
			// Moving into 2_1 and stepping down three tiles does not shake off the rat.
			Has(play.Run("room 2_1", "down 3"), "room 2_1");
			// After 2.1 seconds, the rat's footsteps are heard in 2_1 as well.
			Has(play.Run("wait 2.1"), "sound sound_2_10_rat_monster_walk");
			// Four more seconds and it catches the hero.
			Has(play.Run("wait 4"), "DemianRatDollBase catches Hero", "Hero dies (Default)");
		}
	}

	[Fact]
	public void DadFindsPriscillaIn2_7AndChasesHerIn2_1()
	{
		// Without flags, Priscilla's entry into 2_7 hides the KeyPad and shows Dad facing up.
		using (Play play = At("Priscilla", "2_7"))
		{
			Has(play.Screen, "KeyPad hidden", "DemianDadBase animates UP_idle");
			// Six seconds later she is walked to (8, 8), and her spooky line starts a two-page
			// message.
			Has(play.Run("wait 6"), "Hero walks to (8, 8)", "MessagePopup: (ui_gameplay_priscilla2_spooky) text_2_7_1 (1/2)");
			// Two taps and twelve seconds later the music stops, Dad steps to (8, 7) and his
			// seven-page line begins.
			Has(play.Run("tap", "tap", "wait 12"), "music stopped", "DemianDadBase walks to (8, 7)", "MessagePopup: (ui_gameplay_theophilus_sneaky) text_2_7_3 (1/7)");
			// Seven taps and three seconds later she is walked to (8, 10) and out into 2_1, where
			// a door opens.
			Has(play.Run("tap", "tap", "tap", "tap", "tap", "tap", "tap", "wait 3"), "Hero walks to (8, 10)", "room 2_1", "MessagePopup: sys_event_open2");
			// Stepping down three tiles and waiting 2.1 seconds brings back control, the chase
			// music and Dad's footsteps.
			Has(play.Run("tap", "down 3", "wait 2.1"), "KeyPad shown", "music BGM_monster", "sound sound_2_11_footsteps");
			// Four more seconds and Dad catches her.
			Has(play.Run("wait 4"), "DemianDadBase catches Hero", "Hero dies (Default)");
		}
	}

	[Fact]
	public void TheTenSecondTimerIn2_2EndsWithDad()
	{
		// With the 2_7 scene played, 2_2 greets Priscilla with a center message, and a tap starts
		// a ten-second timer.
		using (Play play = At("Priscilla", "2_2", "Map_2_7_Start_Anim"))
		{
			Has(play.Screen, "CenterMessage: text_2_1_16");
			Has(play.Run("tap"), "TimerUI: 10");
			// After eleven seconds, one past the timer, the timer hides, control is taken and Dad
			// catches her.
			Has(play.Run("wait 11"), "TimerUI hidden", "KeyPad hidden", "sound sound_2_11_footsteps", "DemianDadBase catches Hero");
		}
	}

	[Fact]
	public void PriscillaHidesBehindTheUpPictureAndTheTimerStops()
	{
		// Checks that hiding behind the up picture stops the 2_2 timer before it runs out.
		using (Play play = At("Priscilla", "2_2", "Map_2_7_Start_Anim"))
		{
			// Hiding stops the timer at once, along with the hide sound.
			Has(play.Run("tap", "act UpPicture"), "MessagePopup: (ui_gameplay_priscilla2_basic) text_2_2_37", "TimerUI hidden", "sound sound_2_17_hide");
			// The screen goes black and Dad's pained line follows.
			Has(play.Run("tap", "wait 1.1"), "BlackCover shown", "Hero animates DOWN_idle", "MessagePopup: (ui_gameplay_theophilus_pain) text_2_2_38");
			// The tap after his line plays the door slam and Dad's basic line.
			Has(play.Run("tap"), "sound sound_3_103_door_slam", "MessagePopup: (ui_gameplay_theophilus_basic) text_2_2_39");
			// The cover lifts after about a second, and Priscilla speaks again.
			Has(play.Run("tap", "wait 1.1"), "BlackCover hidden", "MessagePopup: (ui_gameplay_priscilla2_basic) text_2_2_40");
			// Map_2_2_Hide_Character records the hiding; the glove test below passes it directly.
			Assert.Equal("Y", play.Info.GetStringData("Map_2_2_Hide_Character"));
			// Ten seconds after hiding, nothing about Dad is printed at all.
			Assert.DoesNotContain("DemianDadBase", play.Run("tap", "wait 10"));
		}
	}

	//==================================================================================
	// Room 2_2
	[Fact]
	public void TheCenterDollsGameDrawsThenLoses()
	{
		// Checks that the center doll's game, taking option 0 to play, first draws and then loses.
		using (Play play = At("Demian", "2_2"))
		{
			Has(play.Run("act CenterDoll"), "sound sound_2_68_small_doll", "MessagePopup: text_2_2_4");
			Has(play.Run("tap"), "ActionPopup: 0) text_2_2_5  1) text_2_2_6");
			// After option 0 and a tap, the doll offers three moves, options 0 to 2.
			Has(play.Run("pick 0", "tap"), "ActionPopup: 0) text_2_2_8  1) text_2_2_9  2) text_2_2_10");
			// Move 1 draws, giving text_2_2_13.
			Has(play.Run("pick 1", "tap"), "MessagePopup: text_2_2_13");
			// Two taps return to the moves, and move 1 again loses, giving text_2_2_12.
			Has(play.Run("tap", "tap", "pick 1", "tap"), "MessagePopup: text_2_2_12");
			// Losing kills the hero with the dis death, not the default one.
			Has(play.Run("tap", "tap"), "sound sound_5_13_fade_in_fade_out", "Hero dies (dis)");
		}
	}

	[Fact]
	public void WinningTheCenterDollsGameGivesTheBlackStone()
	{
		// Checks that move 2 in the same game wins and gives the black stone.
		using (Play play = At("Demian", "2_2"))
		{
			// Move 2 wins: the output contains "VS" and text_2_2_11.
			Has(play.Run("act CenterDoll", "tap", "pick 0", "tap", "pick 2", "tap"), "VS", "MessagePopup: text_2_2_11");
			Has(play.Run("tap", "tap"), "MessagePopup: text_2_2_15", "ItemBar: +item_2_2_black_stone");
			// Once won, the doll answers with text_2_2_17.
			Has(play.Run("act CenterDoll"), "MessagePopup: text_2_2_17");
		}
	}

	[Fact]
	public void TheBlackStoneBuysTheMacheteFromTheCenterDoll()
	{
		// The flags mark both dolls as down, the rat as created and the black stone as taken, and
		// the stone is held, so the doll trades instead of playing.
		using (Play play = At("Demian", "2_2", "Map_2_2_Donw_Doll_Anim_1,Map_2_2_Donw_Doll_Anim_2,Create_Monster_RatMonster,Get_item_2_2_black_stone", "item_2_2_black_stone"))
		{
			// Using the stone on the doll removes it from the bar and starts the trade.
			Has(play.Run("use CenterDoll item_2_2_black_stone"), "ItemBar: -item_2_2_black_stone", "MessagePopup: text_2_2_26");
			// The tap after text_2_2_26 gives the machete.
			Has(play.Run("tap"), "MessagePopup: text_2_2_27", "ItemBar: +item_2_2_machete");
			Has(play.Run("tap"), "sound sound_2_47_laugh2", "MessagePopup: text_2_2_28");
			Has(play.Run("tap", "tap"), "MessagePopup: (ui_gameplay_demian1_basic) text_2_2_29", "MessagePopup: text_2_2_30");
			Has(play.Run("tap"), "MessagePopup: (ui_gameplay_demian1_upset) text_2_2_31");
			// After the trade, the doll repeats text_2_2_30.
			Has(play.Run("tap", "act CenterDoll"), "MessagePopup: text_2_2_30");
		}
	}

	[Fact]
	public void PriscillaTakesTheGloveFromTheCenterDollAfterHiding()
	{
		// With the hiding recorded, Priscilla gets the glove from the center doll instead of the
		// game.
		using (Play play = At("Priscilla", "2_2", "Map_2_2_Hide_Character"))
		{
			Has(play.Run("act CenterDoll"), "MessagePopup: text_2_2_41");
			Has(play.Run("tap", "pick 0"), "ItemBar: +item_2_2_glove");
			// Once the glove is taken, the doll answers with text_2_2_42.
			Has(play.Run("act CenterDoll"), "MessagePopup: text_2_2_42");
			// For her, the confirmation gives text_2_2_36 instead of the image that Demian gets in
			// the next test.
			Has(play.Run("tap", "act Confirmation"), "MessagePopup: text_2_2_36");
		}
	}

	[Fact]
	public void TheConfirmationShowsTheImage()
	{
		// Checks that Demian's confirmation asks first and then shows an image.
		using (Play play = At("Demian", "2_2"))
		{
			Has(play.Run("act Confirmation"), "sound sound_2_13_metal_handling_bars", "MessagePopup: sys_event_what");
			Has(play.Run("tap", "pick 0"), "ImagePopup: [Atlas_UI_Image_4/ui_play_im1]");
		}
	}

	[Fact]
	public void TheDollsFallAndTheDaggerStabsThemTwice()
	{
		// Demian holds the dagger, and the dolls are knocked down by firing their trigger.
		using (Play play = At("Demian", "2_2", "", "item_2_1_dagger"))
		{
			Has(play.Run("trigger Map_2_2_Doll_Down"), "mDownDoll_0 animates Down", "mDownDoll_1 animates Down");
			Has(play.Run("act DownDoll"), "sound sound_1_04_pierrot_laugh", "MessagePopup: text_2_2_1");
			Has(play.Run("tap"), "MessagePopup: (ui_gameplay_demian1_hate) text_2_2_2");
			// The first stab only gives a scream and a center message, and the dagger stays.
			Has(play.Run("tap", "use DownDoll item_2_1_dagger"), "sound sound_2_14_baby_scream", "CenterMessage: text_2_2_21");
			// The first stab is recorded as Map_2_2_Donw_Doll_Anim_1.
			Assert.Equal("Y", play.Info.GetStringData("Map_2_2_Donw_Doll_Anim_1"));
			// Re-entering 2_2 and stabbing again uses up the dagger.
			Has(play.Run("tap", "room 2_2", "use DownDoll item_2_1_dagger"), "ItemBar: -item_2_1_dagger");
			// The second stab is recorded as Map_2_2_Donw_Doll_Anim_2, the flag the record-dial
			// test sets directly.
			Assert.Equal("Y", play.Info.GetStringData("Map_2_2_Donw_Doll_Anim_2"));
		}
	}

	[Fact]
	public void TheUpPictureWakesTheDollsAndTheRat()
	{
		// With one doll stabbed, the up picture starts a scene that ends with the rat.
		using (Play play = At("Demian", "2_2", "Map_2_2_Donw_Doll_Anim_1"))
		{
			Has(play.Run("act UpPicture"), "sound sound_1_31_frame", "MessagePopup: text_2_2_22");
			Has(play.Run("tap"), "MessagePopup: (ui_gameplay_demian1_upset) text_2_2_23");
			// Firing Map_2_2_Monster after the lines makes a doll move with a center message.
			Has(play.Run("tap", "trigger Map_2_2_Monster"), "sound sound_2_15_doll_move", "CenterMessage: text_2_2_24");
			Has(play.Run("tap"), "MessagePopup: (ui_gameplay_demian1_hate) sys_event_q1");
			// After the hate line and 2.1 seconds, the rat's music and footsteps start.
			Has(play.Run("tap", "wait 2.1"), "music BGM_monster", "sound sound_2_10_rat_monster_walk");
			// The rat is recorded as Create_Monster_RatMonster, one of the flags the machete trade
			// needs.
			Assert.Equal("Y", play.Info.GetStringData("Create_Monster_RatMonster"));
		}
	}

	[Fact]
	public void TheMacheteCutsTheUpPictureForTheKeyTail()
	{
		// Checks that the machete cuts the up picture and yields the key tail.
		using (Play play = At("Demian", "2_2", "", "item_2_2_machete"))
		{
			// One use shows the cut picture, spends the machete and gives the catcher-room key
			// tail.
			Has(play.Run("use UpPicture item_2_2_machete"), "mPictureCutObj shown", "ItemBar: -item_2_2_machete", "ItemBar: +item_2_2_catcher_room_key_tail", "MessagePopup: text_2_2_32");
			Has(play.Run("tap", "tap", "tap"), "text_2_2_33", "MessagePopup: text_2_2_34", "MessagePopup: (ui_gameplay_demian1_smile) text_2_2_35");
			// Firing the second monster trigger after the lines brings the rat's footsteps.
			Has(play.Run("tap", "trigger Map_2_2_Sec_Monster"), "sound sound_2_10_rat_monster_walk");
			// The first monster trigger, fired after that, shakes the camera.
			Has(play.Run("trigger Map_2_2_Monster"), "TrackingCameraBase animates Shake");
		}
	}

	//==================================================================================
	// Room 2_3
	[Fact]
	public void TheBirdTradesTheAppleAndTheRedStoneAndKillsWhoReachesIn()
	{
		// Demian holds the apple. The flag marks the red stone as placed in 2_5.
		using (Play play = At("Demian", "2_3", "Use_Map_2_5_item_2_3_red_stone", "item_2_5_red_apple"))
		{
			// Giving the apple breaks the floor and returns the red stone.
			Has(play.Run("use Bird item_2_5_red_apple"), "sound sound_2_83_breaking", "mBrakeFloor shown", "ItemBar: +item_2_3_red_stone", "ItemBar: -item_2_5_red_apple");
			// Giving the red stone back yields the catcher-room key head.
			Has(play.Run("use Bird item_2_3_red_stone"), "ItemBar: -item_2_3_red_stone", "MessagePopup: text_2_3_3", "ItemBar: +item_2_2_catcher_room_key_head");
			Has(play.Run("tap", "act Bird"), "MessagePopup: text_2_3_2");
			// After that, reaching in (option 0 after text_2_3_2) breaks the floor into a hole and
			// kills.
			Has(play.Run("tap", "pick 0"), "sound sound_2_51_broken_glass", "mHoleFloor shown", "Hero dies (Default)");
		}
	}

	[Fact]
	public void AfterThePyramidTheBirdGivesPuzzlePieceE()
	{
		// After the pyramid, 2_3 opens with blood on the floor and the bird broken.
		using (Play play = At("Demian", "2_3", "Map_3_Pyramid_State"))
		{
			Has(play.Screen, "mBloodFloorObj shown", "mBrokenBirdObj shown");
			Has(play.Run("act Bird"), "MessagePopup: text_2_3_4");
			// Option 0 after text_2_3_4 gives puzzle piece E.
			Has(play.Run("tap", "pick 0"), "ItemBar: +item_3_6_puzzle_E");
		}
	}

	[Fact]
	public void PriscillaBreaksTheBirdWithTheGloveAndFillsTheBucket()
	{
		// Both items arrive through one comma-joined item string, the same format the flags use.
		using (Play play = At("Priscilla", "2_3", "", "item_2_2_glove,item_2_4_bucket"))
		{
			Has(play.Run("act Bird"), "MessagePopup: text_2_3_7");
			// The glove breaks the bird and is used up.
			Has(play.Run("tap", "use Bird item_2_2_glove"), "sound sound_2_18_crate_break4", "ItemBar: -item_2_2_glove", "CenterMessage: text_2_3_8");
			Has(play.Run("tap"), "mBroken_Bird shown", "MessagePopup: text_2_3_6");
			// The bucket used on the broken bird is swapped for the blood bucket, which the right
			// frame of 2_9 takes.
			Has(play.Run("tap", "use Bird item_2_4_bucket"), "sound sound_2_19_jamius_potiondrinklong", "ItemBar: -item_2_4_bucket", "ItemBar: +item_2_4_blood_bucket");
		}
	}

	[Fact]
	public void TheCatcherRoomKeyOpensTheDoorOf2_3()
	{
		using (Play play = At("Demian", "2_3", "", "item_2_2_catcher_room_key"))
		{
			// The locked sound and the closed message show the catcher-room door is locked before
			// the key is used.
			Has(play.Run("act Door"), "sound sound_0_19_door_lock_already", "MessagePopup: sys_event_close1");
			Has(play.Run("tap", "use Door item_2_2_catcher_room_key"), "ItemBar: -item_2_2_catcher_room_key");
			// After the unlock, acting reports the open door through the tile-event object.
			Has(play.Run("act Door"), "csTileEvent_2_3_Door: the door is open");
		}
	}

	[Fact]
	public void AfterTheBatEyeRoom2_3ScreamsShakesAndLocks()
	{
		// With the bat eye taken, 2_3 opens with a scream and a looping shake.
		using (Play play = At("Priscilla", "2_3", "Get_item_2_6_bat_eye"))
		{
			Has(play.Screen, "sound sound_2_01_animal_scream", "TrackingCameraBase animates ShakeLoop");
			// The door then answers only with the closed message.
			Has(play.Run("act Door"), "MessagePopup: sys_event_close1");
		}
	}

	//==================================================================================
	// Room 2_4
	[Fact]
	public void TheWhiteKingOnTheWinningSquareOpensTheWay()
	{
		// Checks that placing the white king on the winning square opens the way.
		using (Play play = At("Demian", "2_4", "", "item_2_1_white_king"))
		{
			Has(play.Run("act Chess"), "sound sound_2_21_chess", "MessagePopup: text_2_4_11");
			// Using the king hides the KeyPad and spends the piece before the board appears.
			Has(play.Run("tap", "use Chess item_2_1_white_king"), "KeyPad hidden", "ItemBar: -item_2_1_white_king", "MessagePopup: text_2_4_12");
			Has(play.Run("tap"), "Chess shown");
			// A touch off the board's cells (its edge, a line between rows) presses nothing.
			Assert.Equal("nothing to touch there\nnothing to touch there\n", play.Run("touch 400 0", "touch 350 400"));
			// The touch at (350, 550) lands on a square, moves the king there and plays the piece
			// sound.
			Has(play.Run("touch 350 550"), "sound sound_2_22_chess2", "Chess: king at (-0.1125, 10.3625, 0)");
			// A second later the board closes and a door unlocks.
			Has(play.Run("wait 1"), "sound sound_0_17_door_lock_open", "Chess hidden", "MessagePopup: sys_event_open2");
			// The win is recorded as Success_Chess.
			Assert.Equal("Y", play.Info.GetStringData("Success_Chess"));
			// After the tap, stepping down puts the hero at (4, 3), facing down.
			Has(play.Run("tap", "down"), "Hero at (4, 3) facing DOWN");
		}
	}

	[Fact]
	public void TheWhiteKingOnAWrongSquareKills()
	{
		// The touch at (350, 450) is the losing case, on a square that the previous test's touch
		// to the edge did not cover.
		using (Play play = At("Demian", "2_4", "", "item_2_1_white_king"))
		{
			Has(play.Run("use Chess item_2_1_white_king", "tap", "touch 350 450"), "Chess: king at (-0.1125, 10.1125, 0)");
			// After 1.6 seconds the board closes in an attack, a red background and death.
			Has(play.Run("wait 1.6"), "sound sound_2_23_attack", "Chess hidden", "mRedBgObj shown", "Hero dies (Default)");
		}
	}

	[Fact]
	public void TheEaselGivesTheArtKnife()
	{
		// The easel gives the art knife once, and afterwards answers with text_2_4_14.
		using (Play play = At("Demian", "2_4"))
		{
			Has(play.Run("act Easel"), "sound sound_2_20_yoyodaman234_wooden_panel", "MessagePopup: text_2_4_10");
			Has(play.Run("tap", "pick 0"), "ItemBar: +item_2_4_art_knife");
			Has(play.Run("act Easel"), "MessagePopup: text_2_4_14");
		}
	}

	[Fact]
	public void TheInscriptionAsksToConfirm()
	{
		// The inscription's choice is either to confirm (0) or do nothing (1); only the offer is
		// checked.
		using (Play play = At("Demian", "2_4"))
		{
			Has(play.Run("act Msg"), "sound sound_2_64_statue", "MessagePopup: text_2_4_1");
			Has(play.Run("tap"), "ActionPopup: 0) sys_event_confirmation  1) sys_event_nothing");
		}
	}

	//==================================================================================
	// Room 2_5
	[Fact]
	public void TheAppleIsPickedOnce()
	{
		// The apple is picked with option 0 after its message.
		using (Play play = At("Demian", "2_5"))
		{
			Has(play.Run("act Apple"), "sound sound_2_26_apple_flicking", "MessagePopup: text_2_5_3");
			Has(play.Run("tap", "pick 0"), "ItemBar: +item_2_5_red_apple");
			// Once picked, the apple shows no popup at all.
			Assert.DoesNotContain("Popup", play.Run("act Apple"));
		}
	}

	[Fact]
	public void TheStoneBoxGivesTheMarbleAndClosesOnItsReturn()
	{
		// The two Use_Map_2_5 flags mark both stones as placed, so the box rebuilds them and can
		// be opened.
		using (Play play = At("Demian", "2_5", "Use_Map_2_5_item_2_2_black_stone,Use_Map_2_5_item_2_3_red_stone"))
		{
			Has(play.Screen, "mColorStone_0 shown", "mColorStone_1 shown", "mBoxObj_1 shown");
			Has(play.Run("act Box"), "MessagePopup: text_2_5_8");
			// Opening the box gives the magic marble and shows a grey stone.
			Has(play.Run("tap", "pick 0"), "mOpenEmptyObj shown", "ItemBar: +item_2_1_magic_marble", "mGrayStoneObj_0 shown");
			// Once emptied, the box answers with text_2_5_9.
			Has(play.Run("act Box"), "MessagePopup: text_2_5_9");
			Has(play.Run("tap", "act mStoneMsg_0"), "MessagePopup: text_2_5_7");
			// The room restores the same stone messages on re-entry.
			Has(play.Run("tap", "room 2_5", "act mStoneMsg_0"), "MessagePopup: text_2_5_7");
			// The marble went through the record dial of 2_1.
			play.Info.SetStringData("Use_item_2_1_magic_marble", "Y");
			// Returning the marble closes the box, and both coloured stones show again.
			Has(play.Run("tap", "use Box item_2_1_magic_marble"), "mCloseObj shown", "ItemBar: -item_2_1_magic_marble", "mBlackStoneObj shown", "mRedStoneObj shown");
			// The closed box then answers with its lock sound and the closed message.
			Has(play.Run("act Box"), "sound sound_2_33_box_lock", "MessagePopup: sys_event_close1");
		}
	}

	[Fact]
	public void AWrongItemOnTheStonePedestalKills()
	{
		// With the marble recorded as taken from the pedestal, any other item placed there kills;
		// the apple is tried here.
		using (Play play = At("Demian", "2_5", "Get_Map_2_5_item_2_1_magic_marble", "item_2_5_red_apple"))
		{
			Has(play.Run("act Stone"), "sound sound_2_64_statue", "MessagePopup: text_2_5_7");
			Has(play.Run("tap", "use Stone item_2_5_red_apple"), "mRedBgObj shown", "Hero dies (Default)");
		}
	}

	//==================================================================================
	// Room 2_6 (steps are taken one at a time, turning between upward ones, to pass the speed trap)
	[Fact]
	public void TheSpeedTrapKillsWhoRunsThrough2_6()
	{
		// The three single steps, with no upward step, do not set off the trap.
		using (Play play = At("Demian", "2_6"))
		{
			Assert.DoesNotContain("dragon", play.Run("left", "left", "down"));
			// Two upward steps in one command set off the dragon scream and take control away.
			Has(play.Run("up 2"), "sound sound_5_83_dragon_scream", "KeyPad hidden");
			// Six seconds later the camera zooms in on the eye, the monster cries and the hero
			// dies.
			Has(play.Run("wait 6"), "camera turns to mMonsterEye", "mMonsterShowEye shown", "camera size 0.4", "sound sound_2_28_monster_cry", "Hero dies (Default)");
		}
	}

	[Fact]
	public void PriscillaWithoutTheWatchDiesIn2_6()
	{
		// Without the watch, Priscilla's entry into 2_6 takes control at once.
		using (Play play = At("Priscilla", "2_6"))
		{
			Has(play.Screen, "KeyPad hidden", "MessagePopup: text_2_6_12");
			// The tap after text_2_6_12 turns the camera to the monster's eye.
			Has(play.Run("tap"), "camera turns to mMonsterEye");
			// Six seconds later the eye shows and she dies.
			Has(play.Run("wait 6"), "mMonsterShowEye shown", "Hero dies (Default)");
		}
	}

	[Fact]
	public void TheShotSwordTakesTheBatEyeAndTheWatchRunsOut()
	{
		// With the watch, 2_6 lets Priscilla act, and the shot sword takes the bat's eye.
		using (Play play = At("Priscilla", "2_6", "Get_item_2_10_watch", "item_2_10_shot_sword,item_2_10_watch"))
		{
			Has(play.Run("use Bat item_2_10_shot_sword"), "sound sound_2_45_strike", "ItemBar: -item_2_10_shot_sword", "CenterMessage: text_2_6_15");
			Has(play.Run("tap"), "MessagePopup: text_2_6_16", "ItemBar: +item_2_6_bat_eye");
			// After the eye is taken, the watch cracks, leaves the bar and starts a five-second
			// timer.
			Has(play.Run("tap"), "sound sound_2_30_crack", "MessagePopup: text_2_6_17", "ItemBar: -item_2_10_watch", "TimerUI: 5");
			// Six seconds later the timer is gone and the eye kills her.
			Has(play.Run("tap", "wait 6"), "TimerUI hidden", "camera turns to mMonsterEye", "Hero dies (Default)");
		}
	}

	[Fact]
	public void TheBoardTellsAFourPageStory()
	{
		using (Play play = At("Demian", "2_6"))
		{
			// These four single steps, alternating up and left, reach the board without setting
			// off the trap.
			Has(play.Run("up", "left", "up", "left", "act Bord"), "sound sound_1_21_wood_chop_03", "StoryPopup: [Atlas_UI_Image_4/ui_play_im3] text_2_6_1 (1/4)");
			// Three taps page to the last of four pages.
			Has(play.Run("tap", "tap", "tap"), "StoryPopup: [Atlas_UI_Image_4/ui_play_im3] text_2_6_4 (4/4)");
		}
	}

	[Fact]
	public void TheChainBoxKillsBeforeThePyramid()
	{
		using (Play play = At("Demian", "2_6"))
		{
			// Before the pyramid, the chain box is locked and shows text_2_6_10.
			Has(play.Run("up", "left", "up", "right", "act Box"), "sound sound_2_33_box_lock", "MessagePopup: text_2_6_10");
			// Six seconds after that message, the eye kills the hero.
			Has(play.Run("tap", "wait 6"), "camera turns to mMonsterEye", "Hero dies (Default)");
		}
	}

	[Fact]
	public void AfterThePyramidTheChainBoxGivesTheChain()
	{
		// After the pyramid, the room's speed-trap object is hidden and the box shows as open.
		using (Play play = At("Demian", "2_6", "Map_3_Pyramid_State,Get_item_2_6_3floor_key"))
		{
			Has(play.Screen, "csEvent_2_6_CharMoveSpeed hidden", "mShowObj_0 shown", "mOpenBoxObj shown");
			Has(play.Run("act Box"), "sound sound_1_53_box_open2", "MessagePopup: text_2_6_5");
			// Option 0 takes the chain, followed by Demian's own line.
			Has(play.Run("tap", "pick 0"), "mShowObj shown", "ItemBar: +item_2_6_chain", "MessagePopup: (ui_gameplay_demian1_basic) text_2_6_18");
			// The Sound trigger after that slams a door and shakes the camera.
			Has(play.Run("tap", "trigger Sound"), "sound sound_3_103_door_slam", "TrackingCameraBase animates Shake");
		}
	}

	[Fact]
	public void AWrongQuizBoxKills()
	{
		// The catcher-room box key opens this box, but opening it sets off the eye.
		using (Play play = At("Demian", "2_6", "", "item_2_1_catcher_room_box_key"))
		{
			// The path takes single steps, with right turns, to reach the quiz box without setting
			// off the trap.
			Has(play.Run("up", "left", "up", "right", "right", "right", "act QuizBox"), "sound sound_2_33_box_lock");
			// The box opens but the KeyPad hides and the camera turns to the eye.
			Has(play.Run("tap", "use QuizBox item_2_1_catcher_room_box_key"), "sound sound_1_53_box_open2", "mShowObj shown", "KeyPad hidden", "camera turns to mMonsterEye");
			// Six seconds later the hero dies.
			Has(play.Run("wait 6"), "Hero dies (Default)");
		}
	}

	[Fact]
	public void PriscillaWithTheWatchOnlyGetsLinesIn2_6()
	{
		// With the watch taken, Priscilla only gets lines from the box, the quiz box and the
		// board.
		using (Play play = At("Priscilla", "2_6", "Get_item_2_10_watch"))
		{
			Has(play.Run("act Box"), "MessagePopup: text_2_6_13");
			Has(play.Run("tap", "act QuizBox"), "MessagePopup: text_2_6_11");
			Has(play.Run("tap", "act Bord"), "MessagePopup: text_2_6_14");
		}
	}

	//==================================================================================
	// Room 2_7
	[Fact]
	public void Room2_7RestoresTheMirrorRabbitAndDad()
	{
		// With these flags set, 2_7 rebuilds the crack, the broken rabbit and the floor-2 music.
		using (Play play = At("Priscilla", "2_7", "Map_2_7_Start_Anim,Get_item_2_7_mirror_G,Get_item_2_10_doll_body"))
		{
			Has(play.Screen, "sound sound_0_100_whisper_loop", "mShowCrackObj shown", "mBrokenRabbitObj shown", "music BGM_floor_2");
			// Stepping down three tiles and waiting a second still brings Dad's footsteps.
			Has(play.Run("down 3", "wait 1.1"), "sound sound_2_11_footsteps");
		}
	}

	[Fact]
	public void TheScoreOnThePianoShowsThePictureAndOpensTheWay()
	{
		// The 2_7 scene and the hiding are both recorded, so Priscilla can use the piano in peace.
		using (Play play = At("Priscilla", "2_7", "Map_2_7_Start_Anim,Map_2_2_Hide_Character", "item_2_8_score"))
		{
			// The left door only gives text_2_1_15 here.
			Has(play.Run("act LeftDoor"), "MessagePopup: text_2_1_15");
			Has(play.Run("tap", "act Piano"), "sound sound_2_61_piano", "MessagePopup: text_2_7_13");
			// The score changes the music and is spent before her spooky line.
			Has(play.Run("tap", "use Piano item_2_8_score"), "music BGM_Mozart_Piano_sonata_No7_inC_K309", "ItemBar: -item_2_8_score", "MessagePopup: (ui_gameplay_priscilla2_spooky) sys_event_gotit2");
			// The tap after that line covers the screen and shows a picture.
			Has(play.Run("tap"), "BlackCover shown", "ImagePopup: [Atlas_UI_Image_3/ui_play_im10]");
			Has(play.Run("tap"), "MessagePopup: (ui_gameplay_priscilla2_basic) sys_event_c2");
			// After the cover lifts, a door opens.
			Has(play.Run("tap", "wait 1.1"), "BlackCover hidden", "MessagePopup: sys_event_open2");
			// The played piano then answers with text_2_7_17.
			Has(play.Run("tap", "act Piano"), "MessagePopup: text_2_7_17");
		}
	}

	[Fact]
	public void TheRabbitCaseBuildsTheRabbitDoll()
	{
		// All three doll parts are held, and the body is also recorded as taken.
		using (Play play = At("Priscilla", "2_7", "Map_2_7_Start_Anim,Map_2_2_Hide_Character,Get_item_2_10_doll_body", "item_2_8_doll_arm,item_2_8_doll_leg,item_2_10_doll_body"))
		{
			Has(play.Run("act Rabbit"), "sound sound_4_93_glass_tube", "MessagePopup: text_2_7_18");
			// The arm and the leg each leave the bar when placed.
			Has(play.Run("tap", "use Rabbit item_2_8_doll_arm", "use Rabbit item_2_8_doll_leg"), "ItemBar: -item_2_8_doll_arm", "ItemBar: -item_2_8_doll_leg");
			// Only the body, placed last, completes the rabbit doll.
			Has(play.Run("use Rabbit item_2_10_doll_body"), "ItemBar: +item_2_7_rabbit_doll", "MessagePopup: text_2_7_14");
			// Completing it knocks on a door and brings Priscilla's smile line.
			Has(play.Run("tap"), "sound sound_2_09_door_kung", "MessagePopup: (ui_gameplay_priscilla2_smile) text_2_7_16");
			// The door then unlocks and opens.
			Has(play.Run("tap"), "sound sound_0_17_door_lock_open", "MessagePopup: sys_event_open2");
			// The emptied case answers with its own sound and text_2_7_15.
			Has(play.Run("tap", "act Rabbit"), "sound sound_2_31_glass_step", "MessagePopup: text_2_7_15");
		}
	}

	[Fact]
	public void TheSledgehammerBreaksTheCrackedMirror()
	{
		// Checks that the sledgehammer breaks the cracked mirror of 2_7.
		using (Play play = At("Priscilla", "2_7", "Map_2_7_Start_Anim,Map_2_2_Hide_Character", "item_3_7_sledgehammer"))
		{
			Has(play.Run("act Crack"), "MessagePopup: text_2_8_13");
			Has(play.Run("tap", "use Crack item_3_7_sledgehammer"), "sound sound_1_56_breaking_glass_2", "MessagePopup: text_1_8_6");
			// After the break, the tap offers the item-get choice.
			Has(play.Run("tap"), "ActionPopup: 0) sys_event_item_get  1) sys_event_nothing");
		}
	}

	//==================================================================================
	// Rooms 2_8 .. 2_11
	[Fact]
	public void ThePenWritesTheScoreAndOpensTheDoorOf2_8()
	{
		// Checks that the pen writes the score and opens the door of 2_8.
		using (Play play = At("Priscilla", "2_8", "", "item_2_9_pen"))
		{
			Has(play.Run("act Score"), "sound sound_1_77_book4", "MessagePopup: text_2_8_11");
			// The pen is spent and the score is given in one use.
			Has(play.Run("tap", "use Score item_2_9_pen"), "sound sound_2_57_Pen_Writing", "ItemBar: -item_2_9_pen", "MessagePopup: text_2_8_12", "ItemBar: +item_2_8_score");
			Has(play.Run("tap"), "sound sound_0_17_door_lock_open", "MessagePopup: sys_event_open2");
			Has(play.Run("tap", "act Score"), "MessagePopup: text_2_8_17");
			// These two flags, saved together with the run's own changes, are what the restart
			// below rebuilds from.
			play.Info.SetStringData("Get_item_2_8_mirror_W", "Y");
			play.Info.SetStringData("Get_item_2_10_doll_body", "Y");
			play.Info.SaveData();
			// Continue reloads the save, so Screen now shows what re-entering 2_8 rebuilds.
			play.Start("Continue");
			// The crack, the score and the bucket all show after the reload.
			Has(play.Screen, "mShowCrackObj shown", "mShowScoreObj shown", "mShowBucketObj shown");
		}
	}

	[Fact]
	public void TheFramesOf2_9TradePenHammerAndBlood()
	{
		// Checks that the three frames of 2_9 trade the pen, the bat eye and the blood bucket, and
		// that the room keeps them after a reload.
		using (Play play = At("Priscilla", "2_9", "", "item_2_6_bat_eye,item_2_4_blood_bucket"))
		{
			Has(play.Run("act LeftFrame"), "MessagePopup: text_2_9_1");
			// The left frame gives the pen with option 0.
			Has(play.Run("tap", "pick 0"), "mShowObj shown", "ItemBar: +item_2_9_pen");
			Has(play.Run("act CenterFrame"), "MessagePopup: text_2_9_5");
			// The bat eye placed in the centre frame opens it and gives the small hammer.
			Has(play.Run("tap", "use CenterFrame item_2_6_bat_eye"), "sound sound_1_53_box_open2", "ItemBar: -item_2_6_bat_eye", "ItemBar: +item_2_9_small_hammer", "MessagePopup: text_2_9_6");
			Has(play.Run("tap", "act RightFrame"), "MessagePopup: text_2_9_3");
			// The blood bucket placed in the right frame opens a door.
			Has(play.Run("tap", "use RightFrame item_2_4_blood_bucket"), "ItemBar: -item_2_4_blood_bucket", "MessagePopup: sys_event_open2");
			Has(play.Run("tap", "act RightFrame"), "MessagePopup: text_2_9_4");
			play.Info.SaveData();
			// Saving and continuing re-enters 2_9, where all three frames show as used.
			play.Start("Continue");
			Has(play.Screen, "mShowFrame_0 shown", "mShowFrame_1 shown", "mShowFrame_2 shown");
		}
	}

	[Fact]
	public void TheRockTrapsOf2_9FallAndTheLeftOneKills()
	{
		// These flags cover the progress made before the rock traps can run; each trap is fired by
		// name.
		using (Play play = At("Priscilla", "2_9", "Get_item_2_10_doll_body,Map_2_7_Piano_Aim,Get_item_2_10_watch,Get_item_2_10_shot_sword,Get_item_2_10_mirror_Y"))
		{
			// The starting rock falls and shows text_2_9_8.
			Has(play.Run("trigger Map_2_9_StartRock"), "sound sound_5_82_rock_fall", "MessagePopup: text_2_9_8");
			Has(play.Run("tap", "trigger Map_2_9_Shake"), "sound sound_3_103_door_slam", "TrackingCameraBase animates Shake");
			Has(play.Run("trigger Map_2_9_Smile"), "sound sound_2_32_laugh2", "sound sound_0_100_whisper_loop");
			// The right sound event repeats text_2_9_8.
			Has(play.Run("trigger Map_2_9_Right_Sound_Event"), "MessagePopup: text_2_9_8");
			// Two seconds after the right rock event, all three right rocks are falling.
			Has(play.Run("tap", "trigger Map_2_9_Right_Rock_Event", "wait 2"), "mRockRightAnim_0 animates ING", "mRockRightAnim_1 animates ING", "mRockRightAnim_2 animates ING");
			// The right rocks are recorded as Map_2_9_Right_Rock_Event.
			Assert.Equal("Y", play.Info.GetStringData("Map_2_9_Right_Rock_Event"));
			// The left rocks fall within three seconds and kill the hero.
			Has(play.Run("trigger Map_2_9_Rock", "wait 3"), "mRockAnim_0 animates ING", "mRockAnim_2 animates ING", "mRockAnim_1 animates ING", "Hero dies (Default)");
		}
	}

	[Fact]
	public void AFallingRockBangsAndShakes()
	{
		// Firing CharDie plays the hammer-and-rock sound and shakes the camera.
		using (Play play = At("Priscilla", "2_9"))
			Has(play.Run("trigger CharDie"), "sound sound_4_83_hammer_get_rock_fall_bang", "TrackingCameraBase animates Shake");
	}

	[Fact]
	public void InRoom2_10PriscillaTakesTheBodyBreaksTheStatueAndTheMirror()
	{
		// Priscilla holds both hammers, so the body, the statue and the mirror of 2_10 are all
		// tried in one session.
		using (Play play = At("Priscilla", "2_10", "", "item_2_9_small_hammer,item_3_7_sledgehammer"))
		{
			Has(play.Run("act Body"), "MessagePopup: text_2_10_8");
			Has(play.Run("tap", "pick 0"), "ItemBar: +item_2_10_doll_body");
			// The hero's facing, in lower case, is used as the move command, so she steps one tile
			// the way she faces; the check shows she lands on (1, 2).
			Has(play.Run(play.mHost.mHero.mCharacterDirection.ToLower()), "Hero at (1, 2)");
			Has(play.Run("act Statue"), "sound sound_2_64_statue", "MessagePopup: text_2_10_3");
			// The small hammer is spent, and its center message reuses the key text_2_6_15.
			Has(play.Run("tap", "use Statue item_2_9_small_hammer"), "sound sound_2_34_crash", "ItemBar: -item_2_9_small_hammer", "CenterMessage: text_2_6_15");
			// After the statue breaks, the same facing step puts her at (7, 2).
			Has(play.Run("tap", play.mHost.mHero.mCharacterDirection.ToLower()), "Hero at (7, 2)");
			Has(play.Run("act Msg"), "MessagePopup: text_2_10_2 (1/2)");
			// After two pages, the sledgehammer breaks the mirror.
			Has(play.Run("tap", "tap", "use Msg item_3_7_sledgehammer"), "sound sound_1_56_breaking_glass_2", "MessagePopup: text_1_8_6");
			// Option 0 takes mirror Y and brings a whisper.
			Has(play.Run("tap", "pick 0"), "mShowObj shown", "ItemBar: +item_2_10_mirror_Y", "sound sound_0_100_whisper");
			// The broken mirror then answers with text_1_8_7.
			Has(play.Run("act Msg"), "MessagePopup: text_1_8_7");
			play.Info.SaveData();
			// Saving and continuing re-enters 2_10, with the looping whisper and the crack shown.
			play.Start("Continue");
			Has(play.Screen, "sound sound_0_100_whisper_loop", "mCrackObj shown");
		}
	}

	[Fact]
	public void Room2_11PlaysEachHerosMusic()
	{
		// Checks that the music on entering 2_11 depends on the hero.
		using (Play play = At("Demian", "2_11"))
			Has(play.Screen, "music BGM_floor2_vanturus_horror_game_menu");
		using (Play play = At("Priscilla", "2_11"))
			Has(play.Screen, "music BGM_floor_2");
	}

	//==================================================================================
	// The stairs
	[Fact]
	public void TheStairsPlayTheirMusic()
	{
		// The room command echoes its own line, and the music for the stairs follows right after
		// it.
		using (Play play = At("Demian", "2_11"))
			Has(play.Run("room Stair"), "room Stair\nmusic BGS_Stair_dark");
	}
}
