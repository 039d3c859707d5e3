/*
 * Plays eight room scenarios through Play. Each begins from a fresh save of one hero at tile (5,
 * 5), sends typed commands, and checks the new screen text for sounds, popups, shown or hidden
 * objects, item bar changes and hero moves. Run returns only the text its own commands added, so
 * each assertion sees just that step. The using blocks delete the temporary save once a test ends.
 */
using Xunit;

/// <summary>Faults once found in eight room scripts, each played through the start program.</summary>
public class RegressionTests
{
	/// <summary>A saved game of _hero standing in _room at tile (5, 5), with each flag of _flags set to "Y".</summary>
	static Play InRoom(string _hero, string _room, params string[] _flags)
	{
		// Play.Saved appends "=Y" to each flag and splits on "=". For example,
		// "Get_item_2_10_mirror_Y" becomes the key "Get_item_2_10_mirror_Y" with the value "Y". No
		// items are given.
		return Play.Saved(_hero, _room, string.Join(" ", _flags));
	}

	[Fact]
	public void SpeedTrapIn2_6LetsDemianStepUpOneAtATimeAndKillsHimForRunning()
	{
		using (Play play = InRoom("Demian", "2_6"))
		{
			// Two single steps up from (5, 5) reach (5, 3), and stepping back down one tile at a
			// time triggers neither the scream nor a death.
			string steps = play.Run("up", "up", "down", "down", "wait 2");
			Assert.Contains("Hero at (5, 3) facing UP", steps);
			Assert.DoesNotContain("dragon_scream", steps);
			Assert.DoesNotContain("Hero dies", steps);

			// "up 2" asks for two tiles in one command, and the four waits let the scream, the eye
			// and the death play out.
			string run = play.Run("up 2", "wait 4");
			Assert.Contains("sound sound_5_83_dragon_scream", run);
			Assert.Contains("mMonsterShowEye shown", run);
			Assert.Contains("Hero dies (Default)", run);
		}
	}

	[Fact]
	public void BucketIn2_4IsGivenToPriscillaOnlyWhenSheTakesIt()
	{
		using (Play play = InRoom("Priscilla", "2_4"))
		{
			// Answering 1 to the popup leaves the bucket behind. A second try offers the same
			// choice, and answer 0 takes it. After that, acting on the bucket gives text_2_4_13
			// instead of the choice.
			string refused = play.Run("act Bucket", "tap", "pick 1");
			Assert.Contains("sound sound_2_20_yoyodaman234_wooden_panel", refused);
			Assert.Contains("MessagePopup: text_2_4_16", refused);
			Assert.DoesNotContain("item_2_4_bucket", refused);
			Assert.Contains("ActionPopup: 0) sys_event_item_get  1) sys_event_nothing", play.Run("act Bucket", "tap"));
			string taken = play.Run("pick 0");
			Assert.Contains("ItemBar: +item_2_4_bucket", taken);
			Assert.Contains("sound sound_2_24_laugh_comic", taken);
			Assert.Contains("MessagePopup: text_2_4_13", play.Run("act Bucket"));
		}
	}

	[Fact]
	public void MirrorIn3_3ShowsDemianTheBrokenMirrorLineOnceItIsBroken()
	{
		using (Play play = InRoom("Demian", "3_3"))
		{
			// The mirror breaks only once the hero has looked in it.
			Assert.DoesNotContain("mBrokenMirrorObj", play.Run("trigger TileEvent_BrokenMirror"));
			Assert.Contains("sound sound_3_98_Vanity\nMessagePopup: text_3_3_1", play.Run("act Mirror"));
			play.Run("tap");
			// The tap that closes the first mirror message is what sets Mirror_Action.
			Assert.Equal("Y", play.Info.GetStringData("Mirror_Action"));
			Assert.Contains("mBrokenMirrorObj shown", play.Run("trigger TileEvent_BrokenMirror"));
			Assert.Equal("Y", play.Info.GetStringData("BrokenMirrorState"));
			Assert.Contains("MessagePopup: text_3_3_2", play.Run("act Mirror"));
		}
		// Priscilla sees the broken mirror line at once, with no flags set.
		using (Play play = InRoom("Priscilla", "3_3"))
			Assert.Contains("MessagePopup: text_3_3_2", play.Run("act Mirror"));
	}

	[Fact]
	public void RightRocksFallenIn2_9LetPriscillaBreakThroughIn3_1WithTheSledgehammer()
	{
		using (Play play = InRoom("Priscilla", "2_9", "Get_item_2_10_mirror_Y"))
		{
			// The sledgehammer is added after the save has loaded, so it goes straight into the
			// running game's data.
			play.Info.AddItemCount("item_3_7_sledgehammer", "1");
			Assert.Contains("mRockRightAnim_2 animates ING", play.Run("trigger Map_2_9_Right_Rock_Event", "wait 2"));
			Assert.Contains("text_3_1_11", play.Run("room 3_1"));
			string broken = play.Run("tap", "trigger Pr_Broken");
			Assert.Contains("MessagePopup: text_3_1_12", broken);
			Assert.Contains("ItemBar: -item_3_7_sledgehammer", broken);
			// A second break attempt shows no message, so the break happens only once.
			Assert.DoesNotContain("text_3_1_12", play.Run("tap", "trigger Pr_Broken"));
		}
	}

	[Fact]
	public void LeavingRoom1_1TurnsSavingBackOn()
	{
		using (Play play = InRoom("Demian", "1_1"))
		{
			play.Run("room 1_2");
			Assert.True(play.mHost.mPlay.mSaveState);
			// Continue reloads the same save file. Seeing room 1_2 shows that the move was saved.
			Assert.Contains("room 1_2", play.Start("Continue").Run("look"));
		}
	}

	[Fact]
	public void DoorSlamIn2_6PlaysOnceAfterTheThirdFloorKeyIsTaken()
	{
		using (Play play = InRoom("Demian", "2_6"))
		{
			// Before the third floor key flag is set, the Sound trigger does nothing.
			Assert.DoesNotContain("door_slam", play.Run("trigger Sound"));
			play.Info.SetStringData("Get_item_2_6_3floor_key", "Y");
			string first = play.Run("trigger Sound");
			Assert.Contains("sound sound_3_103_door_slam", first);
			Assert.Contains("TrackingCameraBase animates Shake", first);
			string again = play.Run("wait 2", "trigger Sound", "wait 2");
			Assert.DoesNotContain("door_slam", again);
			Assert.DoesNotContain("animates Shake", again);
		}
	}

	[Fact]
	public void PriscillaHidingBehindThePictureIn2_2GetsTheKeypadBack()
	{
		using (Play play = InRoom("Priscilla", "2_2"))
		{
			string hide = play.Run("act UpPicture");
			Assert.Contains("MessagePopup: (ui_gameplay_priscilla2_basic) text_2_2_37", hide);
			Assert.Contains("KeyPad hidden", hide);
			string scene = play.Run("tap", "wait 1", "tap", "tap", "wait 1");
			Assert.Contains("sound sound_3_103_door_slam", scene);
			Assert.DoesNotContain("KeyPad shown", scene);
			Assert.Contains("MessagePopup: (ui_gameplay_priscilla2_basic) text_2_2_40", scene);
			string after = play.Run("tap", "down");
			// The keypad comes back after the last tap, before the hero steps down to (6, 3).
			Assert.Contains("KeyPad shown\nHero at (6, 3) facing DOWN", after);
			Assert.DoesNotContain("the keypad is off", after);
		}
	}

	[Fact]
	public void DemianEnding4LaughRunsItsHundredAndTwentyBeatsBeforeTheTitle()
	{
		using (Play play = InRoom("Demian", "5_3"))
		{
			play.Info.SetStringData("CURRENT_ENDING_STATE_LEVEL", "Demian_Ending_4");
			play.Info.SaveData();
			// The ending state is saved first so that Continue opens the ending, and the taps and
			// waits step through its dialogue.
			play.Start("Continue", "wait 20", "tap", "tap", "wait 1", "tap", "tap", "tap", "tap", "wait 1", "tap", "wait 1", "tap");
			string end = play.Run("wait 20");
			// The prefix and the trailing newline pin the label to exactly 120 copies of the
			// character.
			Assert.Contains("mSecondLabel: " + new string('하', 120) + "\n", end);
			Assert.Contains("mThirdObj shown", end);
			Assert.Contains("back at the title: the run ends", end);
		}
	}
}
