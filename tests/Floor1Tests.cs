/*
 * Plays scripted sessions through floor 0 (the tutorial) and floor 1, and checks the transcript
 * each step prints. Each test builds a Play: either a new game through its constructor, or a
 * continued save through At with a hero, room, flags and items. It then sends commands such as
 * act, use, tap, pick, trigger, wait and room; Run returns the text they produced, and Screen,
 * read before any command, holds what entering the room printed. An expected string that spans
 * several lines only matches when those lines are adjacent and in that order, so it also fixes the
 * sequence of effects. Lasting outcomes are read back from play.Info or the csPlayerSecure store,
 * and every Play is disposed by its using block.
 */
using System;
using Xunit;

/// <summary>What floor 0 (the tutorial) and floor 1 offer the player, played through the start program.</summary>
public class Floor1Tests
{
	/// <summary>A new game of _hero that goes on in room _room at tile (5,5) with the flags "KEY=V ..." set
	/// ("sec:KEY=V" for the store that outlives a save) and one of each item.</summary>
	static Play At(string _hero, string _room, string _flags, params string[] _items)
	{
		// A thin wrapper so every test reads as At(hero, room, flags, items...). An empty flags
		// string, as in the first plant test, passes no story flags at all, and leaving out items
		// passes an empty array.
		return Play.Saved(_hero, _room, _flags, _items);
	}

	//==================================================================================
	// Floor 0: the tutorial

	[Fact]
	public void TutorialGivesTheBoxKeyThenTheExitKeyAndTheDoorLeadsIntoThePrologue()
	{
		// Unlike At, this starts a new game as Demian rather than loading a save. The tutorial
		// flags checked at the end of the test are therefore written by this playthrough alone.
		using (Play play = new Play("Demian", "tap", "tap"))
		{
			// At first the door is locked and only shows the closed message. The tap in the same
			// Run closes that message before the box is tried.
			Assert.Contains("MessagePopup: sys_event_close1", play.Run("act Door", "tap"));
			Assert.Contains("MessagePopup: text_2_6_13", play.Run("act Box", "tap"));
			Assert.Contains("MessagePopup: text_0_0_11", play.Run("act Effect"));
			// After the Effect message, a tap brings up the item-get choice. Option 0 takes the
			// box key, and option 1 would decline it.
			Assert.Contains("ActionPopup: 0) sys_event_item_get  1) sys_event_nothing", play.Run("tap"));
			Assert.Contains("ItemBar: +item_0_0_tutorial_box_key\nMessagePopup: text_0_0_4", play.Run("pick 0"));
			Assert.Contains("MessagePopup: text_0_0_5", play.Run("tap"));
			// Using the box key on the box removes it from the bar first, then shows the box
			// message, then shows the open sprite. The lines are adjacent, so this exact order is
			// checked.
			Assert.Contains("ItemBar: -item_0_0_tutorial_box_key\nMessagePopup: text_0_0_12\nmOpenObj shown", play.Run("tap", "use Box item_0_0_tutorial_box_key"));
			// The suffix (1/4) marks page one of a four-page message. The next check taps through
			// pages two and three to reach page four.
			Assert.Contains("ItemBar: +item_0_0_tutorial_exit_key\nMessagePopup: text_0_0_6 (1/4)", play.Run("tap"));
			Assert.Contains("MessagePopup: text_0_0_9 (4/4)", play.Run("tap", "tap", "tap"));
			// The wait belongs to the same Run, so whatever the door prints during that second is
			// captured in exit along with the key use.
			string exit = play.Run("tap", "use Door item_0_0_tutorial_exit_key", "wait 1");
			// The reward is the line setting CURRENT_PLAYER_ZEM to 5. It prints before the key
			// leaves the bar and before the move to room 5_3, and the down-door test checks that
			// skipping prints no ZEM line.
			Assert.Contains("CURRENT_PLAYER_ZEM: 5\nItemBar: -item_0_0_tutorial_exit_key\nroom 5_3", exit);
			// TutorialSuccess is read from the csPlayerSecure instance rather than from play.Info,
			// so it lives in the store that outlives a save.
			Assert.Equal("Y", csPlayerSecure.GetInstance().GetString("TutorialSuccess"));
			// Finishing the tutorial as Demian sets the ending-state level to his prologue, which
			// the skip test below does not check.
			Assert.Equal("PROLOGUE_DEMIAN", play.Info.GetStringData("CURRENT_ENDING_STATE_LEVEL"));
		}
	}

	/// <summary>
	/// Checks that the tutorial tile's explanation fires on the first trigger only.
	/// </summary>
	[Fact]
	public void TutorialTileExplainsTileEventsOnce()
	{
		using (Play play = new Play("Demian", "tap", "tap"))
		{
			Assert.Contains("MessagePopup: text_0_0_3", play.Run("trigger Tutorial_TileEvent"));
			// The tap closes the first message, so a second trigger that prints no popup at all
			// shows the tile event is one-shot.
			Assert.DoesNotContain("MessagePopup", play.Run("tap", "trigger Tutorial_TileEvent"));
		}
	}

	[Fact]
	public void TutorialDownDoorSkipsToThePrologueWithoutTheReward()
	{
		using (Play play = new Play("Demian", "tap", "tap"))
		{
			// Acting on the down door, then tapping past its message, asks a yes/no question.
			// Option 0 is yes and option 1 is no.
			Assert.Contains("ActionPopup: 0) sys_event_yes  1) sys_event_no", play.Run("act DownDoor", "tap"));
			// Answering no (pick 1) prints no room change, so the hero stays on floor 0.
			Assert.DoesNotContain("room", play.Run("pick 1"));
			// Answering yes moves straight to room 5_3, the same room the full tutorial ends in.
			string skip = play.Run("act DownDoor", "tap", "pick 0");
			Assert.Contains("room 5_3", skip);
			// No ZEM line is printed, so skipping forfeits the tutorial reward, yet
			// TutorialSuccess is still set to Y just below.
			Assert.DoesNotContain("ZEM", skip);
			Assert.Equal("Y", csPlayerSecure.GetInstance().GetString("TutorialSuccess"));
		}
	}

	//==================================================================================
	// Room 1_1

	[Fact]
	public void ManEatingPlantKillsDemianUntilTheTorchBurnsItThenGivesTheRoom4Key()
	{
		// Without the torch, examining the plants and choosing option 0 lets the plant eat Demian.
		// The wait of two seconds lets the death play out and return to the title.
		using (Play play = At("Demian", "1_1", ""))
		{
			Assert.Contains("MessagePopup: text_1_1_11", play.Run("act Plants"));
			string die = play.Run("tap", "pick 0", "wait 2");
			// The eating sound, the attack sprite, its animation, the death and the red background
			// must print in exactly this order, one line after another.
			Assert.Contains("sound sound_1_07_monster_eat\nmAttackObj shown\nmAttackObj animates Attack\nHero dies (Default)\nmRedBgObj shown", die);
			Assert.Contains("back at the title", die);
		}
		// A fresh save is used here because the first session ended at the title screen. This one
		// holds the torch.
		using (Play play = At("Demian", "1_1", "", "item_1_3_torchlight"))
		{
			// Burning the plants plays the flame sound and shows the burnt sprite before the
			// center message. The torch leaves the bar last.
			Assert.Contains("sound sound_1_13_flame\nmShowObj shown\nCenterMessage: text_1_1_5\nItemBar: -item_1_3_torchlight", play.Run("use Plants item_1_3_torchlight"));
			Assert.Contains("MessagePopup: text_1_1_7", play.Run("tap"));
			// After the follow-up message, option 0 takes the room-4 key that the up door of 1_3
			// needs.
			Assert.Contains("ItemBar: +item_1_1_room4_key", play.Run("tap", "pick 0"));
			// Once burnt, the plants give text_1_1_6 instead of the man-eating prompt.
			Assert.Contains("MessagePopup: text_1_1_6", play.Run("act Plants"));
		}
	}

	[Fact]
	public void PriscillaGrowsThePlantAndFeedsItTheDollArmForTheUglyArmAndTheDollHead()
	{
		// Priscilla holds both the seed and the doll-head arm, so the whole plant sequence can run
		// in one session.
		using (Play play = At("Priscilla", "1_1", "", "item_1_4_flower_seed", "item_1_2_dollhead_arm"))
		{
			// On entry for Priscilla, the room shows the small plant, not the burnt or default
			// one.
			Assert.Contains("mSmallPlantsObj shown", play.Screen);
			Assert.Contains("MessagePopup: text_1_1_20", play.Run("act Plants"));
			// The seed is used up and the screen goes black. After wait 2 the grown plant shows
			// and the cover lifts, as the next check confirms.
			Assert.Contains("ItemBar: -item_1_4_flower_seed\nBlackCover shown", play.Run("tap", "use Plants item_1_4_flower_seed"));
			Assert.Contains("mDefaultObj shown\nBlackCover hidden", play.Run("wait 2"));
			// Feeding the arm repeats the black-cover pattern. The wait then leads to the center
			// message, and later taps give the ugly arm before the doll head, in that order.
			Assert.Contains("ItemBar: -item_1_2_dollhead_arm\nBlackCover shown", play.Run("use Plants item_1_2_dollhead_arm"));
			Assert.Contains("CenterMessage: text_1_1_16", play.Run("wait 2"));
			Assert.Contains("MessagePopup: text_1_1_17", play.Run("tap", "wait 2"));
			Assert.Contains("(ui_gameplay_priscilla2_basic) text_1_1_18\nItemBar: +item_1_5_ugly_arm\nItemBar: +item_1_1_dollhead", play.Run("tap"));
			// After the trade, the plant answers with text_1_1_21.
			Assert.Contains("MessagePopup: text_1_1_21", play.Run("tap", "act Plants"));
		}
	}

	[Fact]
	public void RustySwordCutsTheWardrobeOpenForPuzzlePiece3()
	{
		// The rusty sword is the item this room's wardrobe needs. The statue test further down
		// shows where it comes from.
		using (Play play = At("Demian", "1_1", "", "item_1_2_rusty_sword"))
		{
			Assert.Contains("MessagePopup: text_1_1_2", play.Run("act Wardrobe"));
			// The sword is removed from the bar right after page one of a two-page message, so it
			// is spent as soon as it is used.
			Assert.Contains("MessagePopup: text_1_1_8 (1/2)\nItemBar: -item_1_2_rusty_sword", play.Run("tap", "use Wardrobe item_1_2_rusty_sword"));
			// Two taps page through, and option 0 takes puzzle piece 3.
			Assert.Contains("ItemBar: +item_1_1_puzzle3", play.Run("tap", "tap", "pick 0"));
			Assert.Contains("MessagePopup: text_1_1_9", play.Run("act Wardrobe"));
			// The Use_item_<item> flag in play.Info records that the sword was spent. The
			// room-restore test further down builds rooms from flags of this same form.
			Assert.Equal("Y", play.Info.GetStringData("Use_item_1_2_rusty_sword"));
		}
	}

	[Fact]
	public void HolyWaterFillsTheEmptyVase()
	{
		// Checks that the water is examined first and then fills the empty vase.
		using (Play play = At("Demian", "1_1", "", "item_1_2_empty_vase"))
		{
			Assert.Contains("MessagePopup: text_1_1_12", play.Run("act Water"));
			// The vase is swapped in two adjacent bar lines: the empty one is removed and the
			// holy-water one is added. The honey sound plays before the swap.
			Assert.Contains("sound sound_3_44_honey_get\nItemBar: -item_1_2_empty_vase\nItemBar: +item_1_1_holywater_vase", play.Run("tap", "use Water item_1_2_empty_vase"));
		}
	}

	//==================================================================================
	// Room 1_2

	[Fact]
	public void DemianTakesTheEmptyVasePriscillaOnlyLooks()
	{
		// Checks that the same vase offers Demian a pickup but gives Priscilla only a line.
		using (Play play = At("Demian", "1_2", ""))
		{
			Assert.Contains("sound sound_1_67_vase\nMessagePopup: text_1_2_4", play.Run("act Vase"));
			Assert.Contains("ItemBar: +item_1_2_empty_vase", play.Run("tap", "pick 0"));
			// Once taken, the vase shows no popup of any kind, neither message nor choice.
			Assert.DoesNotContain("Popup", play.Run("act Vase"));
		}
		// Priscilla only reads text_1_4_1, the same key the withered flower of 1_3 shows after it
		// has been emptied.
		using (Play play = At("Priscilla", "1_2", ""))
			Assert.Contains("MessagePopup: text_1_4_1", play.Run("act Vase"));
	}

	[Fact]
	public void SecondFloorKeyUnlocksTheDoorOf1_2()
	{
		// The floor-2 key is held from the start, so the locked state, the unlock and the open
		// state are all checked in one session.
		using (Play play = At("Demian", "1_2", "", "item_1_5_2floor_key"))
		{
			// Before the key is used, the locked-door sound plays together with the closed
			// message.
			Assert.Contains("sound sound_0_19_door_lock_already\nMessagePopup: sys_event_close1", play.Run("act Door"));
			Assert.Contains("sound sound_0_17_door_lock_open\nItemBar: -item_1_5_2floor_key", play.Run("tap", "use Door item_1_5_2floor_key"));
			// After the unlock, acting reports the door as open through its tile-map object
			// instead of showing a message.
			Assert.Contains("csTileMap_1_2_Door: the door is open", play.Run("act Door"));
		}
	}

	[Fact]
	public void StatueKillsDemianWhoGrabsTheSwordButTradesItForTheUglyArm()
	{
		// Without the ugly arm, examining the statue and choosing option 0 grabs its sword. The
		// tap after text_1_2_2 ends in the attack and death.
		using (Play play = At("Demian", "1_2", ""))
		{
			Assert.Contains("MessagePopup: text_1_2_2", play.Run("act Statue", "tap", "pick 0"));
			Assert.Contains("mAnim animates Attack\nmRedBgObj shown\nHero dies (Default)", play.Run("tap"));
		}
		// With the ugly arm, using it on the statue starts a two-page trade instead.
		using (Play play = At("Demian", "1_2", "", "item_1_5_ugly_arm"))
		{
			Assert.Contains("MessagePopup: text_1_2_5 (1/2)", play.Run("use Statue item_1_5_ugly_arm"));
			// The statue turns empty, then the arm leaves the bar and the rusty sword enters it,
			// in that order.
			Assert.Contains("mAnim animates Empty\nItemBar: -item_1_5_ugly_arm\nItemBar: +item_1_2_rusty_sword", play.Run("tap", "tap"));
			Assert.Contains("MessagePopup: text_1_2_7", play.Run("act Statue"));
			// Re-entering 1_2 shows the statue already empty, so the trade is kept across a room
			// change.
			Assert.Contains("mStatueAnim animates Empty", play.Run("tap", "room 1_2"));
		}
	}

	[Fact]
	public void PriscillaCutsTheStatueWithTheSwordForTheDollHeadArm()
	{
		// Priscilla holds the sword that Demian traded for. Cutting the statue runs a scene
		// instead of killing her.
		using (Play play = At("Priscilla", "1_2", "", "item_1_2_rusty_sword"))
		{
			Assert.Contains("MessagePopup: text_1_2_9", play.Run("act Statue", "tap", "pick 0"));
			// KeyPad is hidden here and only shown again when the doll-head arm arrives, so input
			// is blocked for the whole scene.
			Assert.Contains("KeyPad hidden\nItemBar: -item_1_2_rusty_sword\nMessagePopup: (ui_gameplay_priscilla2_spooky) text_1_2_10", play.Run("tap", "use Statue item_1_2_rusty_sword"));
			Assert.Contains("CenterMessage: text_1_2_12", play.Run("tap", "wait 1"));
			Assert.Contains("mAnim animates Default\nBlackCover hidden", play.Run("tap", "tap"));
			Assert.Contains("MessagePopup: text_1_2_14", play.Run("wait 1", "tap"));
			Assert.Contains("KeyPad shown\nItemBar: +item_1_2_dollhead_arm", play.Run("wait 1", "tap"));
			// Once cut, the statue answers with a center message, not a popup.
			Assert.Contains("CenterMessage: text_1_2_15", play.Run("act Statue"));
		}
	}

	[Fact]
	public void Room1_2TilesSlamTheDoorForDemianAndTalkToPriscillaOnce()
	{
		// With the holy-water vase already taken, stepping on this tile slams the door, shakes the
		// camera and plays Demian's upset line.
		using (Play play = At("Demian", "1_2", "Get_item_1_1_holywater_vase=Y"))
		{
			Assert.Contains("sound sound_3_103_door_slam\nTrackingCameraBase animates Shake\nMessagePopup: (ui_gameplay_demian1_upset) sys_event_q2", play.Run("trigger Map_1_2_Anim_1"));
			// Triggering the tile again after the tap prints no popup, so the slam happens once.
			Assert.DoesNotContain("Popup", play.Run("tap", "trigger Map_1_2_Anim_1"));
		}
		// For Priscilla with the ugly arm, the room plays the hurt-man sound on entry.
		using (Play play = At("Priscilla", "1_2", "Get_item_1_5_ugly_arm=Y"))
		{
			Assert.Contains("sound sound_1_17_hurt_man", play.Screen);
			// Tile event 2 prints nothing until tile event 1 has run.
			Assert.DoesNotContain("Popup", play.Run("trigger Pr_TileEvent_2"));
			// Tile event 1 turns the hero left and shows Priscilla's line.
			Assert.Contains("Hero animates LEFT_idle\nMessagePopup: (ui_gameplay_priscilla2_basic) sys_event_c2", play.Run("trigger Pr_TileEvent_1"));
			// After tile 1 has run (twice here), tile 2 starts the two-page text_1_2_16.
			Assert.Contains("text_1_2_16 (1/2)", play.Run("tap", "trigger Pr_TileEvent_1", "trigger Pr_TileEvent_2"));
			// The two taps finish that message, and a further tile-2 trigger does not repeat it.
			Assert.DoesNotContain("text_1_2_16", play.Run("tap", "tap", "trigger Pr_TileEvent_2"));
		}
	}

	//==================================================================================
	// Room 1_3

	[Fact]
	public void FireDollCornersDemianAtTheLockedDoorOf1_3()
	{
		// The monster flag marks the fire doll as created. The sec: flag goes to the store that
		// outlives a save and marks the room's start event as done.
		using (Play play = At("Demian", "1_3", "Create_Monster_FireMonster=Y sec:Demian_Map_1_3_Start_Event=Y"))
		{
			// FollowMonster hides the KeyPad, which takes control away from the player.
			Assert.Contains("KeyPad hidden", play.Run("trigger FollowMonster"));
			// Within four seconds the hero is walked to (5, 9), turned down, and finds the door
			// locked.
			Assert.Contains("Hero walks to (5, 9)\nHero animates DOWN_idle\nsound sound_0_19_door_lock_already\nMessagePopup: (ui_gameplay_demian1_upset) text_1_3_12", play.Run("wait 4"));
			Assert.Contains("music BGM_monster", play.Run("tap"));
			// The doll walks to (4, 9), the tile next to the hero, turns right and laughs.
			Assert.Contains("DemianSmallDollBase walks to (4, 9)\nDemianSmallDollBase animates RIGHT_idle\nsound sound_2_16_laugh\nCenterMessage: text_1_3_13", play.Run("wait 10"));
			// Two taps past the center message end in the red background and death.
			Assert.Contains("mRedBgObj shown\nHero dies", play.Run("tap", "tap"));
		}
		// With the magic lens already taken, the same trigger leaves the KeyPad alone, so this
		// scene does not start.
		using (Play play = At("Demian", "1_3", "Create_Monster_FireMonster=Y sec:Demian_Map_1_3_Start_Event=Y Get_item_0_0_magiclens=Y"))
			Assert.DoesNotContain("KeyPad hidden", play.Run("trigger FollowMonster"));
	}

	[Fact]
	public void PriscillaLandsIn1_3TalksOnceAndDiesHoldingTheWhiteRoseTooEarly()
	{
		// When Priscilla enters with the magic stone, the room opens with a sound and page one of
		// a five-page message.
		using (Play play = At("Priscilla", "1_3", "Get_item_1_5_magic_stone=Y"))
		{
			Assert.Contains("sound sound_7_09_qubodup_slow_down_magic\nMessagePopup: (ui_gameplay_priscilla2_basic) sys_event_c1 (1/5)", play.Screen);
			// Four taps reach page five of five.
			Assert.Contains("text_1_3_17 (5/5)", play.Run("tap", "tap", "tap", "tap"));
			// A tap closes that message, and the tile event plays the seal sound.
			Assert.Contains("sound sound_1_42_seal", play.Run("tap", "trigger Map_1_3_Pr_Page_11_Event_1"));
			// Re-entering 1_3 after that prints no message, so the landing dialogue runs once.
			Assert.DoesNotContain("MessagePopup", play.Run("tap", "room 1_3"));
		}
		// With the landing already seen and the white rose held, entry shows the small doll and
		// hides the KeyPad.
		using (Play play = At("Priscilla", "1_3", "Map_1_3_Priscilla_Start_Anim=Y Get_item_1_6_white_rose=Y"))
		{
			Assert.Contains("mSmallDollObj shown\nKeyPad hidden\nMessagePopup: (ui_gameplay_priscilla2_basic) sys_event_gotit2", play.Screen);
			Assert.Contains("CenterMessage: text_1_3_18", play.Run("tap", "tap"));
			// The tap after the center message plays the doll's walk and then the death.
			Assert.Contains("sound sound_1_43_doll_walk\nHero dies", play.Run("tap"));
		}
	}

	[Fact]
	public void DownDoorOf1_3IsShutButTheMagicLensStartsDemianEnding5()
	{
		// The down door is shut for Priscilla, and she says text_1_3_1 with her basic face.
		using (Play play = At("Priscilla", "1_3", "Map_1_3_Priscilla_Start_Anim=Y"))
			Assert.Contains("(ui_gameplay_priscilla2_basic) text_1_3_1", play.Run("act DownDoor"));
		using (Play play = At("Demian", "1_3", "sec:Demian_Map_1_3_Start_Event=Y", "item_0_0_magiclens"))
		{
			// Demian says the same key with his upset face.
			Assert.Contains("(ui_gameplay_demian1_upset) text_1_3_1", play.Run("act DownDoor"));
			// The magic lens used on the down door moves him to room 7_1.
			Assert.Contains("room 7_1", play.Run("tap", "use DownDoor item_0_0_magiclens"));
			// That use also sets the ending-state level to Demian_Ending_5.
			Assert.Equal("Demian_Ending_5", play.Info.GetStringData("CURRENT_ENDING_STATE_LEVEL"));
		}
	}

	[Fact]
	public void Room4KeyOpensTheUpDoorOf1_3()
	{
		// Checks that the key from the burnt plants of 1_1 unlocks this up door.
		using (Play play = At("Demian", "1_3", "sec:Demian_Map_1_3_Start_Event=Y", "item_1_1_room4_key"))
		{
			// Before the unlock, the up door whispers and shows text_1_3_6, then Demian's
			// hate-face line.
			Assert.Contains("sound sound_0_100_whisper\nMessagePopup: text_1_3_6", play.Run("act UpDoor"));
			Assert.Contains("(ui_gameplay_demian1_hate) sys_event_q2", play.Run("tap"));
			Assert.Contains("sound sound_0_17_door_lock_open\nItemBar: -item_1_1_room4_key", play.Run("tap", "use UpDoor item_1_1_room4_key"));
			// Once unlocked, acting reports the open door through its tile-event object.
			Assert.Contains("csTileEvent_1_3_UpDoor: the door is open", play.Run("act UpDoor"));
		}
	}

	[Fact]
	public void WitheredFlowerStingsDemianToDeathButHolyWaterGivesThePerch()
	{
		// Without holy water, two choices of option 0 on the flower lead to the sting and then to
		// death.
		using (Play play = At("Demian", "1_3", "sec:Demian_Map_1_3_Start_Event=Y"))
		{
			Assert.Contains("MessagePopup: text_1_3_2", play.Run("act Flower"));
			Assert.Contains("MessagePopup: text_1_3_3", play.Run("tap", "pick 0"));
			Assert.Contains("sound sound_1_06_sting\nMessagePopup: text_1_3_4", play.Run("tap", "pick 0"));
			Assert.Contains("Hero dies (Default)", play.Run("tap"));
		}
		// With the holy-water vase, using it on the flower kills it (poison sound) instead.
		using (Play play = At("Demian", "1_3", "sec:Demian_Map_1_3_Start_Event=Y", "item_1_1_holywater_vase"))
		{
			Assert.Contains("sound sound_3_42_poison\nMessagePopup: text_1_3_5", play.Run("use Flower item_1_1_holywater_vase"));
			// After the flower dies, option 0 takes the perch.
			Assert.Contains("ItemBar: +item_1_3_perch", play.Run("tap", "pick 0"));
			// The emptied flower then gives the generic text_1_4_1.
			Assert.Contains("MessagePopup: text_1_4_1", play.Run("act Flower"));
		}
	}

	//==================================================================================
	// Room 1_4

	[Fact]
	public void MemoOf1_4ShowsItsImage()
	{
		// The memo plays its sound and then opens an image popup; the check ends at the colon, so
		// any image passes.
		using (Play play = At("Demian", "1_4", ""))
			Assert.Contains("sound sound_1_71_memo\nImagePopup:", play.Run("act ShowImage"));
	}

	[Fact]
	public void Room1_4SlamsTheDoorForDemianAndWhispersToPriscillaOnce()
	{
		// With the floor-2 key taken, the 1_4 start trigger slams the door and shakes the camera.
		using (Play play = At("Demian", "1_4", "Get_item_1_5_2floor_key=Y"))
		{
			Assert.Contains("sound sound_3_103_door_slam\nTrackingCameraBase animates Shake", play.Run("trigger Map_1_4_Start"));
			// The same trigger fired again, even without a tap, prints no shake, so the slam runs
			// once.
			Assert.DoesNotContain("Shake", play.Run("trigger Map_1_4_Start"));
		}
		// Priscilla needs both the sword and the seed taken before 1_4 whispers to her.
		using (Play play = At("Priscilla", "1_4", "Get_item_1_2_rusty_sword=Y Get_item_1_4_flower_seed=Y"))
		{
			Assert.Contains("sound sound_0_100_whisper_loop\nCenterMessage: text_1_4_20", play.Run("trigger Map_1_4_Start"));
			// After a tap, the second trigger prints no center message, so the whisper is one-shot
			// as well.
			Assert.DoesNotContain("CenterMessage", play.Run("tap", "trigger Map_1_4_Start"));
		}
	}

	//==================================================================================
	// The fire doll (Demian) and the doll (Priscilla) chases

	[Fact]
	public void FireDollIsBornIn1_4AndChasesDemianThroughFloor1UntilThePyramid()
	{
		// The fire doll is first created in 1_4, by the monster-message trigger, once the floor-2
		// key has been taken.
		using (Play play = At("Demian", "1_4", "Get_item_1_5_2floor_key=Y"))
		{
			Assert.Contains("MessagePopup: text_1_4_10", play.Run("trigger Map_1_4_MonsterMsg"));
			Assert.Contains("(ui_gameplay_demian1_upset) text_1_4_11", play.Run("tap"));
			Assert.Contains("music BGM_monster\nsound sound_1_16_footstep", play.Run("tap", "tap"));
			// Create_Monster_FireMonster is the flag that the loop below sets directly, to start
			// the chase in other rooms.
			Assert.Equal("Y", play.Info.GetStringData("Create_Monster_FireMonster"));
			// Twenty seconds without moving is enough for the doll to reach and kill the hero.
			Assert.Contains("DemianSmallDollBase catches Hero\nHero dies (Default)", play.Run("wait 20"));
		}
		// In each of these four rooms, the monster flag alone starts the chase within 1.5 seconds.
		// Adding Map_3_Pyramid_State means not even the chase music plays.
		foreach (string room in new[] { "1_1", "1_2", "1_4", "1_5" })
		{
			using (Play play = At("Demian", room, "Create_Monster_FireMonster=Y"))
				Assert.Contains("music BGM_monster\nsound sound_1_16_footstep\nDemianSmallDollBase catches Hero\nHero dies (Default)", play.Run("wait 1.5"));
			using (Play play = At("Demian", room, "Create_Monster_FireMonster=Y Map_3_Pyramid_State=Y"))
				Assert.DoesNotContain("BGM_monster", play.Run("wait 1.5"));
		}
	}

	[Fact]
	public void WhiteRoseBreaksTheVaseOf1_7AndStartsTheDollChaseThatEndsIn1_11()
	{
		// The flags skip the 1_7 greeting and give the white rose, so tile event 1 shakes, slams
		// and hides the KeyPad.
		using (Play play = At("Priscilla", "1_7", "Map_1_7_Pr_Start_Msg=Y Get_item_1_6_white_rose=Y"))
		{
			Assert.Contains("KeyPad hidden\nTrackingCameraBase animates Shake\nsound sound_3_103_door_slam", play.Run("trigger Map_1_7_Pr_Tile_Event_1"));
			// A second later the vase breaks, the flower shows and control returns.
			Assert.Contains("sound sound_7_10_broken_vase\nmShowFlowerObj shown\nKeyPad shown", play.Run("wait 1"));
			// Tile event 2 starts the chase music and records its own flag, which the loops below
			// set directly.
			Assert.Contains("music BGM_monster", play.Run("trigger Map_1_7_Pr_Tile_Event_2"));
			Assert.Equal("Y", play.Info.GetStringData("Map_1_7_Pr_Tile_Event_2"));
		}
		// With the chase flag, the rose and the 1_3 landing seen, these six rooms end with the
		// doll catching Priscilla within 1.5 seconds and a tap.
		foreach (string room in new[] { "1_1", "1_2", "1_3", "1_4", "1_5", "1_10" })
		{
			using (Play play = At("Priscilla", room, "Map_1_7_Pr_Tile_Event_2=Y Get_item_1_6_white_rose=Y Map_1_3_Priscilla_Start_Anim=Y"))
			{
				Assert.Contains("DemianSmallDollBase catches Hero\nCenterMessage: text_1_7_3", play.Run("wait 1.5"));
				Assert.Contains("Hero dies", play.Run("tap"));
			}
		}
		// In 1_8 and 1_9 the chase flag alone still plays the chase music. Only the music is
		// checked here.
		foreach (string room in new[] { "1_8", "1_9" })
		{
			using (Play play = At("Priscilla", room, "Map_1_7_Pr_Tile_Event_2=Y"))
				Assert.Contains("music BGM_monster", play.Run("wait 1.5"));
		}
		// Entering 1_11 with the chase flag sets Map_1_Doll_Monster_Stop.
		using (Play play = At("Priscilla", "1_11", "Map_1_7_Pr_Tile_Event_2=Y"))
		{
			Assert.Equal("Y", play.Info.GetStringData("Map_1_Doll_Monster_Stop"));
			// After that, moving on to 1_10 plays no chase music, unlike the 1_10 run above that
			// never passed through 1_11.
			Assert.DoesNotContain("BGM_monster", play.Run("room 1_10", "wait 1.5"));
		}
	}

	//==================================================================================
	// Rooms 1_5 .. 1_12

	[Fact]
	public void Floor1RoomsRestoreWhatTheHeroDid()
	{
		// Each block loads a save with only the listed flags and checks what entering the room
		// shows, with no command run in most of them.
		using (Play play = At("Demian", "1_1", "Use_item_1_3_torchlight=Y"))
			Assert.Contains("mShowPlantsObj shown", play.Screen);
		using (Play play = At("Demian", "1_4", "Use_item_1_4_puzzle1=Y Use_item_1_5_puzzle2=Y Get_item_1_4_puzzle1=Y"))
		{
			Assert.Contains("mPuzzleObj_0 shown\nmPuzzleObj_1 shown\nmTeaSetObj shown", play.Screen);
			// Firing Puzzle_Get hides piece 0's sprite again, while pieces 0 and 1 and the tea set
			// show on entry.
			Assert.Contains("mPuzzleObj_0 hidden", play.Run("trigger Puzzle_Get"));
		}
		using (Play play = At("Demian", "1_4", "Map_3_Pyramid_State=Y"))
			Assert.Contains("CenterMessage: text_1_4_14", play.Screen);
		// Map_1_4_Puzzle_Success restores the revealed tile of 1_5. The secure
		// sec:Demian_EndingBox_2 flag restores the open box.
		using (Play play = At("Demian", "1_5", "Map_1_4_Puzzle_Success=Y sec:Demian_EndingBox_2=Y"))
		{
			Assert.Contains("mTile_6_7_ShowObj shown", play.Screen);
			Assert.Contains("mOpenBox_1 shown", play.Screen);
		}
		using (Play play = At("Priscilla", "1_6", "Get_item_1_6_white_rose=Y Use_item_1_1_doll=Y"))
			Assert.Contains("mBloodObj shown\nmDollObj shown\nmUnderFrameObj shown", play.Screen);
		// With mirror N taken, 1_8 starts the flicker, the looping whisper, the lamp sound and the
		// cracked shoe, in that order.
		using (Play play = At("Priscilla", "1_8", "Get_item_1_8_mirror_N=Y"))
		{
			Assert.Contains("mFlickeringlyObj shown\nsound sound_0_100_whisper_loop\nsound sound_1_25_flashing_lamp\nmShoeCrackObj shown", play.Screen);
			// Leaving for 1_10 stops the lamp sound.
			Assert.Contains("sound sound_1_25_flashing_lamp stopped", play.Run("room 1_10"));
		}
		using (Play play = At("Priscilla", "1_9", "Use_Up_item_4_9_blackbook=Y"))
			Assert.Contains("mBook_2_Obj shown", play.Screen);
		using (Play play = At("Priscilla", "1_10", "Use_item_3_2_girl_picture=Y"))
			Assert.Contains("mShowTearObj shown", play.Screen);
	}

	[Fact]
	public void UsedKeysTurnTheDoorTilesOfFloor1IntoDoors()
	{
		// Each key's Use_item flag is enough to make its door tile act as an open door, without
		// replaying the unlock.
		using (Play play = At("Demian", "1_1", "Use_item_5_2_B1_key=Y"))
			Assert.Contains("mTile_3_3_Event: the door is open", play.Run("act mTile_3_3_Event"));
		using (Play play = At("Demian", "1_2", "Use_item_1_5_2floor_key=Y"))
			Assert.Contains("mTile_3_5_Event: the door is open", play.Run("act mTile_3_5_Event"));
		using (Play play = At("Demian", "1_3", "Use_item_1_1_room4_key=Y sec:Demian_Map_1_3_Start_Event=Y"))
			Assert.Contains("mTile_3_5_Event: the door is open", play.Run("act mTile_3_5_Event"));
		// Room 1_6 holds two door tiles, one for each key, and both open when both Use flags are
		// set.
		using (Play play = At("Priscilla", "1_6", "Use_item_1_10_1floor_corridor_key=Y Use_item_1_6_dining_room_key=Y"))
		{
			Assert.Contains("mTile_9_0_Event: the door is open", play.Run("act mTile_9_0_Event"));
			Assert.Contains("mTile_3_17_Event: the door is open", play.Run("act mTile_3_17_Event"));
		}
		// The corridor door also opens without its Use flag, when the key is held and the 1_6 doll
		// scene is recorded as played.
		using (Play play = At("Priscilla", "1_6", "Get_item_1_10_1floor_corridor_key=Y Map_1_6_Doll_Anim=Y"))
			Assert.Contains("mTile_9_0_Event: the door is open", play.Run("act mTile_9_0_Event"));
	}

	[Fact]
	public void DollOf1_6WalksOffAndKillsPriscillaUnlessSheLeavesIn10Seconds()
	{
		// Holding the corridor key, Priscilla entering 1_6 sees the doll turn left and a question
		// line.
		using (Play play = At("Priscilla", "1_6", "Get_item_1_10_1floor_corridor_key=Y"))
		{
			Assert.Contains("DemianSmallDollBase animates LEFT_idle\nMessagePopup: (ui_gameplay_priscilla2_basic) sys_event_q2", play.Screen);
			// Eleven taps page through the dialogue and reach text_1_6_14.
			Assert.Contains("MessagePopup: text_1_6_14", play.Run("tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap"));
			// One more tap and nine seconds later, the doll has walked to (2, 4), control returns
			// and the timer shows.
			Assert.Contains("DemianSmallDollBase walks to (2, 4)\nDemianSmallDollBase animates UP_idle\nKeyPad shown\nTimerUI shown", play.Run("tap", "wait 9"));
			// The corridor door is still closed here: the key is held but has no Use flag.
			Assert.Contains("MessagePopup: sys_event_close1", play.Run("act mTile_9_0_Event"));
			// Waiting twelve seconds runs past the timer, which hides, and ends in death.
			Assert.Contains("TimerUI hidden\nTrackingCameraBase animates Shake\nHero dies (Default)", play.Run("wait 12"));
		}
		using (Play play = At("Priscilla", "1_6", "Get_item_1_10_1floor_corridor_key=Y Map_1_7_Pr_Start_Msg=Y"))
		{
			// Twelve taps and nine seconds reach the same timer, and then the hero leaves for 1_7.
			play.Run("tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "wait 9", "room 1_7");
			// Having left the room in time, the hero does not die during the same twelve seconds.
			Assert.DoesNotContain("Hero dies", play.Run("wait 12"));
			// The scene is recorded in Map_1_6_Doll_Anim, the flag the corridor-door test above
			// relies on.
			Assert.Equal("Y", play.Info.GetStringData("Map_1_6_Doll_Anim"));
		}
	}

	[Fact]
	public void Room1_7GreetsOnceAndItsThornsKillAfterMirrorN()
	{
		// With no flags set, 1_7 shows text_1_7_1 on entry.
		using (Play play = At("Demian", "1_7", ""))
		{
			Assert.Contains("text_1_7_1", play.Screen);
			// Re-entering after a tap does not show it again.
			Assert.DoesNotContain("text_1_7_1", play.Run("tap", "room 1_7"));
		}
		// With the greeting skipped and mirror N taken, the thorns animate as soon as the room is
		// entered.
		using (Play play = At("Priscilla", "1_7", "Map_1_7_Pr_Start_Msg=Y Get_item_1_8_mirror_N=Y"))
		{
			Assert.Contains("mThornController_0 animates Thorn\nmThornController_2 animates Thorn", play.Screen);
			// Walking five tiles left and twenty-four down, then waiting four seconds, ends in
			// death.
			Assert.Contains("Hero dies (Default)", play.Run("left 5", "down 24", "wait 4"));
		}
	}

	[Fact]
	public void TornPageBuysTheGlassKeyIn1_9AndTheOtherBooksRead()
	{
		// Priscilla holds both the torn page and the black book, so all three shelves of 1_9 are
		// tried in one session.
		using (Play play = At("Priscilla", "1_9", "", "item_1_6_book_page", "item_4_9_blackbook"))
		{
			Assert.Contains("MessagePopup: text_1_9_18", play.Run("act Book"));
			// The page is swapped for the glass key right after text_1_9_19, in adjacent bar
			// lines.
			Assert.Contains("MessagePopup: text_1_9_19\nItemBar: -item_1_6_book_page\nItemBar: +item_1_9_glass_key", play.Run("tap", "use Book item_1_6_book_page"));
			// After the swap, the book answers with text_1_9_20.
			Assert.Contains("MessagePopup: text_1_9_20", play.Run("tap", "act Book"));
			Assert.Contains("MessagePopup: text_1_9_1", play.Run("tap", "act BookRead"));
			// The BookRead shelf asks first, and option 0 reads it as a center message.
			Assert.Contains("CenterMessage: text_1_9_2", play.Run("tap", "pick 0"));
			Assert.Contains("MessagePopup: text_1_9_17", play.Run("tap", "act BookCase"));
			// The black book used on the bookcase leaves the bar and shows the item sprite.
			Assert.Contains("ItemBar: -item_4_9_blackbook\nmShowItem shown", play.Run("tap", "use BookCase item_4_9_blackbook"));
		}
	}

	[Fact]
	public void BookshelfOf1_9SlidesOpenAndOpensTheWay()
	{
		// The bookshelf trigger hides the KeyPad and turns the camera to the shelf.
		using (Play play = At("Priscilla", "1_9", ""))
		{
			Assert.Contains("KeyPad hidden\ncamera turns to mBookShelfObj", play.Run("trigger Map_1_9_BookShelf_Event"));
			// Six seconds later the shelf has opened, the camera is back on the hero and control
			// has returned.
			Assert.Contains("sound sound_4_36_bookcase_move\nmBookCaseAnim animates Opening\ncamera turns to Hero\nKeyPad shown", play.Run("wait 6"));
			// Moving up twice and left once puts the hero at (4, 3).
			Assert.Contains("Hero at (4, 3)", play.Run("up 2", "left"));
			// Map_1_9_Arrival is set during this session, and 1_12 checks it in the last test.
			Assert.Equal("Y", play.Info.GetStringData("Map_1_9_Arrival"));
		}
		// With the shelf flag set, the room rebuilds with both books and the open animation.
		using (Play play = At("Priscilla", "1_9", "Map_1_9_BookShelf_Event=Y"))
			Assert.Contains("mBook_1_Obj shown\nmBook_2_Obj shown\nmBookCaseAnim animates Open", play.Screen);
	}

	[Fact]
	public void FrameOf1_10GivesTheCorridorKeyThenTheScissors()
	{
		// Checks that the frame gives the corridor key once, and gives the scissors once the girl
		// picture has been used.
		using (Play play = At("Priscilla", "1_10", ""))
		{
			Assert.Contains("sound sound_1_31_frame\nMessagePopup: text_1_10_4", play.Run("act Frame"));
			Assert.Contains("CenterMessage: text_1_10_5", play.Run("tap", "pick 0"));
			Assert.Contains("MessagePopup: text_1_10_6\nItemBar: +item_1_10_1floor_corridor_key", play.Run("tap"));
			// Running the whole exchange again prints no bar change, so the key is given only
			// once.
			Assert.DoesNotContain("ItemBar", play.Run("tap", "act Frame", "tap", "pick 0", "tap"));
		}
		// With the girl picture used, the frame asks for a different choice and gives the
		// scissors.
		using (Play play = At("Priscilla", "1_10", "Use_item_3_2_girl_picture=Y"))
		{
			Assert.Contains("MessagePopup: text_1_10_10", play.Run("act Frame"));
			Assert.Contains("ItemBar: +item_1_10_scissors", play.Run("tap", "pick 0"));
			Assert.Contains("MessagePopup: text_1_10_11", play.Run("act Frame"));
		}
	}

	[Fact]
	public void GlassKeyBreaksTheCaseOf1_10ForTheBloodRose()
	{
		// Checks that the glass key, from the torn page of 1_9, breaks the case open.
		using (Play play = At("Priscilla", "1_10", "", "item_1_9_glass_key"))
		{
			Assert.Contains("sound sound_1_57_glass_clicks\nMessagePopup: text_1_10_8", play.Run("act Rose"));
			// One use prints the break sound, removes the key, adds the blood rose and then shows
			// text_1_10_1, in that order.
			Assert.Contains("sound sound_1_55_glass_break\nItemBar: -item_1_9_glass_key\nItemBar: +item_1_10_blood_rose\nMessagePopup: text_1_10_1", play.Run("tap", "use Rose item_1_9_glass_key"));
			// After that the rose shows no popup, while the showcase keeps its own line.
			Assert.DoesNotContain("Popup", play.Run("tap", "act Rose"));
			Assert.Contains("sound sound_1_65_glass_cabinet\nMessagePopup: text_1_10_2", play.Run("act ShowCase"));
		}
	}

	[Fact]
	public void AfterTheBookshelf1_12LeadsToPriscillaEnding1OrBackInto1_9()
	{
		// Without Map_1_9_Arrival, neither arrival trigger changes the room.
		using (Play play = At("Priscilla", "1_12", ""))
			Assert.DoesNotContain("room", play.Run("trigger Map_1_9_Arrival", "trigger Map_1_9_Arrival_RIGHT"));
		using (Play play = At("Priscilla", "1_12", "Map_1_9_Arrival=Y"))
		{
			// With the flag set, the RIGHT trigger leads back into 1_9.
			Assert.Contains("room 1_9", play.Run("trigger Map_1_9_Arrival_RIGHT"));
			// The look command reports the hero's spot in lower case, here (3, 4).
			Assert.Contains("hero at (3, 4)", play.Run("look"));
		}
		using (Play play = At("Priscilla", "1_12", "Map_1_9_Arrival=Y"))
		{
			// The plain arrival trigger leads to 5_3 and sets Priscilla_Ending_1.
			Assert.Contains("room 5_3", play.Run("trigger Map_1_9_Arrival"));
			Assert.Equal("Priscilla_Ending_1", play.Info.GetStringData("CURRENT_ENDING_STATE_LEVEL"));
		}
	}
}
