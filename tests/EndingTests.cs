/*
 * Plays each prologue, the two Demian animations and every ending from a saved story state. Each
 * run is stepped with `Until`, and the expected screen lines are checked in sequence with
 * `InOrder`. Album and lamp results are then read from the `csPlayerSecure` store. `mFrom` is the
 * screen offset where checking starts: `Saved` resets it to 0. Tests that start a second sequence
 * in the same game move it to the current screen length first, so earlier output cannot satisfy
 * the checks.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The prologues, the two Demian animations, the endings and the lamp store offer of room 1_3.</summary>
public class EndingTests
{
	/// <summary>
	/// Offset into `Play.Screen` from which `Until` searches and returns text; it must not exceed
	/// the screen's current length.
	/// </summary>
	int mFrom;

	/// <summary>A game of _hero saved in _room at tile _tile in story state _state, with _flags set, and
	/// started again from that save.</summary>
	Play Saved(string _hero, string _room, string _state, string _tile = "5_5", params string[] _flags)
	{
		mFrom = 0;
		// Story state and save tile go in as KEY=value pairs ahead of the extra flags. For
		// example, state PlayGame at tile 6_9 gives "CURRENT_ENDING_STATE_LEVEL=PlayGame
		// SAVE_TILE_INDEX=6_9 ".
		return Play.Saved(_hero, _room, "CURRENT_ENDING_STATE_LEVEL=" + _state + " SAVE_TILE_INDEX=" + _tile + " " + string.Join(" ", _flags));
	}

	/// <summary>Lets the cut-scene run and taps through its popups until _end shows (bounded); returns
	/// what the screen showed since the start.</summary>
	string Until(Play _play, string _end, int _seconds = 200)
	{
		// Each round waits one second and taps once. The loop stops early when _end appears past
		// `mFrom` or the game has ended, so the default allows up to 200 rounds. Longer endings
		// pass 400 or 600.
		for (int i = 0; i < _seconds && !_play.Screen.Substring(mFrom).Contains(_end) && !_play.mHost.mEnded; i++)
			_play.Run("wait 1", "tap");
		// Returns the text even when _end never showed; the following `InOrder` check then reports
		// what was missing.
		return _play.Screen.Substring(mFrom);
	}

	/// <summary>Each line shows, in this order.</summary>
	static void InOrder(string _screen, params string[] _lines)
	{
		// The search restarts after each match, so a line listed twice must appear twice, and
		// matching is ordinal (case- and culture-exact).
		int at = 0;
		foreach (string line in _lines)
		{
			int found = _screen.IndexOf(line, at, StringComparison.Ordinal);
			Assert.True(found >= 0, "missing after " + at + ": " + line + "\n" + _screen);
			// For example, a line found at offset 10 with length 5 makes the next search start at
			// 15.
			at = found + line.Length;
		}
	}

	static string Secure(string _key)
	{
		// Album flags and the lamp type live in this singleton store rather than in the game's own
		// `Info` data.
		return csPlayerSecure.GetInstance().GetString(_key);
	}

	/// <summary>
	/// Two screen lines marking the return to the title; tests use it both as the `Until` target
	/// and as the last expected line.
	/// </summary>
	const string Title = "scene 0 loaded\nback at the title: the run ends";

	//==================================================================================
	// Prologues and animations

	[Fact]
	public void DemianPrologueRunsFromYoungDemianThroughThePriestToTheLampOfferInRoom1_3()
	{
		using (Play play = new Play("Demian"))
		{
			// Set before the second `Start`, so the new Demian game reads it from the store.
			csPlayerSecure.GetInstance().SetString("TutorialSuccess", "Y");
			// Only output from the restart onward is searched, so the first game's lines cannot
			// count.
			mFrom = play.Screen.Length;
			play.Start("Demian");
			InOrder(Until(play, "ActionPopup"), "room 5_3", "MessagePopup: text_5_3_12", "CenterMessage: text_7_1_2",
				"room 7_2", "DemianPriestBase walks to (5, 5)", "ImagePopup: [Atlas_UI_Image_4/ui_play_im2]",
				"room 7_1", "DemianBase animates DoriDori", "DemianBase hidden", "Mask shown", "room 1_3",
				"MessagePopup: (ui_gameplay_demian1_upset) text_1_3_19", "ActionPopup: 0) sys_event_shop1  1) sys_event_shop2");
			Assert.Equal("Y", Secure("Demian_Map_1_3_Start_Event"));
		}
	}

	[Fact]
	public void LampStoreOfferGoesToBillingWhichGivesTheLampOnlyWhenPaid()
	{
		using (Play play = Saved("Demian", "1_3", "PROLOGUE_DEMIAN", "6_9"))
		{
			Assert.Contains("MessagePopup: (ui_gameplay_demian1_upset) text_1_3_19", play.Screen.Substring(mFrom));
			// The tap closes the upset message and pick 0 takes the first offer, which opens the
			// cash store listing the lamp.
			Assert.Contains("CashStorePopup: CashPopupType_Lamp: 0) TYPE_1", play.Run("tap", "pick 0"));
			// Billing declines by default here, and the lamp type stays empty.
			Assert.Contains("CashStorePopup: TYPE_1 not bought: payment declined", play.Run("pick 0"));
			Assert.Equal(string.Empty, Secure("CURRENT_LAMP_TYPE"));

			// `Billing.Purchase` is shared static state. The declining handler is kept and
			// restored in `finally` so later tests still see declined payments even if the
			// assertion fails.
			Action<string, Action<bool>> unpaid = Billing.Purchase;
			try
			{
				// The stub reports success at once through the completion callback, so the
				// purchase finishes within the same `Run`.
				Billing.Purchase = (_productId, _done) => _done(true);
				Assert.Contains("CashStorePopup: TYPE_1 bought", play.Run("pick 0"));
			}
			finally
			{
				Billing.Purchase = unpaid;
			}
			Assert.Equal("TYPE_1", Secure("CURRENT_LAMP_TYPE"));
			// One more tap closes the bought message and leaves no popup open.
			play.Run("tap");
			Assert.False(play.mHost.mPlay.IsPopupOpen());
		}
	}

	[Fact]
	public void PriscillaProloguePlaysIn7_1AndLandsIn1_3InPlay()
	{
		using (Play play = new Play("Priscilla"))
		{
			InOrder(Until(play, "Hero shown"), "room 7_1", "Hero hidden", "DemianPriscillaBase animates Arm_Down",
				"MessagePopup: (ui_gameplay_priscilla1_spooky) sys_event_c1", "DemianPriscillaBase walks to (13, 6)",
				"BlackCover shown", "Mask shown", "room 1_3", "Hero shown");
			Assert.Equal("PlayGame", play.Info.GetStringData("CURRENT_ENDING_STATE_LEVEL"));
		}
	}

	[Fact]
	public void SuePrologueMeetsPriscillaAndLandsIn6_1InPlay()
	{
		using (Play play = new Play("Sue"))
		{
			InOrder(Until(play, "room 6_1"), "room 7_1", "DemianSueBase animates Read", "MessagePopup: (ui_gameplay_sue1_smile) text_7_7_1",
				"sound sound_8_23_watch_drop", "DemianPriscillaBase animates Magic", "mEffectObj shown", "DemianSueBase hidden",
				"BlackCover shown", "Hero shown", "room 6_1");
			Assert.Equal("PlayGame", play.Info.GetStringData("CURRENT_ENDING_STATE_LEVEL"));
		}
	}

	[Fact]
	public void CuttingThePictureStartsAnimation1In5_3WhichReturnsTo2_1()
	{
		using (Play play = Saved("Demian", "2_1", "PlayGame", "5_5", "Demian_Map_2_1_Start"))
		{
			// The knife is given through `Info` and `mFrom` is moved past the setup, so only the
			// cut-scene's output is checked.
			play.Info.AddItemCount("item_2_4_art_knife", "1");
			mFrom = play.Screen.Length;
			play.Run("use Picture item_2_4_art_knife");
			// The trailing newline keeps a longer room name that begins with 2_1 from stopping the
			// loop.
			InOrder(Until(play, "room 2_1\n"), "MessagePopup: text_2_1_9", "room 5_3", "mDemianSitObj shown",
				"DemianDadBase walks to (4, 7)", "mDadSitObj shown", "MessagePopup: (ui_gameplay_theophilus_smile) text_5_3_11", "room 2_1");
			Assert.Equal("Y", play.Info.GetStringData("Map_2_1_Animation_Type_1_Success"));
			Assert.Contains("hero at (24, 4)", play.Run("look"));
		}
	}

	[Fact]
	public void Animation2GoesFrom5_3ToThePriestIn7_2AndOnTo5_1()
	{
		using (Play play = Saved("Demian", "5_3", "ANIMATION_2"))
		{
			InOrder(Until(play, "room 5_1"), "mDemian_2_Obj shown", "MessagePopup: (ui_gameplay_theophilus_pain) text_5_3_10",
				"room 7_2", "mDemianObj shown", "mDemianObj_2 shown", "DemianPriestBase walks to (5, 8)",
				"MessagePopup: text_7_2_18", "KeyPad shown", "room 5_1");
		}
	}

	//==================================================================================
	// Demian's endings

	[Fact]
	public void DemianEnding1TheManWhoLaughs()
	{
		using (Play play = Saved("Demian", "3_9", "Demian_Ending_1"))
		{
			play.Run("trigger Demian_Ending_1_Start");
			// The "(1/9)" suffix is the page counter of a paged message popup.
			InOrder(Until(play, Title), "mDemianObj shown", "MessagePopup: (ui_gameplay_theophilus_basic) text_7_3_1 (1/9)",
				"sound sound_8_15_body_fall", "StoryPopup: [Atlas_UI_Image_1/ui_ending_im1]", "mRedObj shown",
				"EndingLabel: The man who laughs", Title);
			Assert.Equal("Y", Secure("Album_Image_4"));
		}
	}

	[Fact]
	public void DemianEnding2Bad()
	{
		using (Play play = Saved("Demian", "7_1", "Demian_Ending_2"))
		{
			InOrder(Until(play, Title), "DemianBase walks to (13, 10)", "sound sound_7_01_duckduckpony_gun_reload",
				"ImagePopup: [Atlas_UI_Image_1/ui_ending_im2]", "sound sound_7_02_shades_gun_pistol", "EndingLabel: Bad", Title);
			Assert.Equal("Y", Secure("Album_Image_5"));
		}
	}

	[Fact]
	public void DemianEnding3LifeIsButADreamGoesOnIn7_2()
	{
		using (Play play = Saved("Demian", "7_1", "Demian_Ending_3"))
		{
			InOrder(Until(play, Title), "mDemian_Ending_3_Obj shown", "StoryPopup: [Atlas_UI_Image_2/ui_ending_im7_1]",
				"room 7_2", "mEnding_3_BedDemianObj shown", "DemianPriestBase walks to (5, 8)",
				"StoryPopup: [Atlas_UI_Image_1/ui_ending_im4]", "EndingLabel: Life is but a dream", Title);
			Assert.Equal("Y", Secure("Album_Image_6"));
			Assert.Equal("Y", Secure("Album_Image_7"));
		}
	}

	[Fact]
	public void DemianEnding4EndsInTheLaughingLabel()
	{
		using (Play play = Saved("Demian", "5_3", "Demian_Ending_4"))
		{
			// This ending needs more rounds, so the loop bound is raised to 600.
			InOrder(Until(play, Title, 600), "music BGM_littlerobotsoundfactory_ambience_hell", "DemianBase walks to (5, 8)",
				"DemianBase animates doridori", "ImagePopup: [Atlas_UI_Image_1/ui_ending_im3]", "csEvent_5_3_LabelAnim shown",
				"sound sound_7_07_harha", Title);
			Assert.Equal("Y", Secure("Album_Image_8"));
		}
	}

	[Fact]
	public void MagicLensOnTheDownDoorStartsDemianEnding5()
	{
		using (Play play = Saved("Demian", "1_3", "PlayGame", "6_9"))
		{
			// The tap closes the opening message and pick 1 takes the second offer, closing the
			// lamp popup so items can be used.
			play.Run("tap", "pick 1");
			play.Info.AddItemCount("item_0_0_magiclens", "1");
			play.Run("use DownDoor item_0_0_magiclens");
			// "(38/38)" shows the paged popup was stepped to its last page before the mask object
			// hides.
			InOrder(Until(play, Title), "room 7_1", "StoryPopup: [Atlas_UI_Image_2/ui_ending_im7_2]", "room 7_2", "Hero hidden",
				"mEnding_5_i_Obj animates alpha", "mEnding_5_Pr_obj animates alpha", "(38/38)", "mEnding_5_i_Obj hidden",
				"CenterMessage: text_7_1_4 (1/2)", "EndingLabel: Demian is Dämon", Title);
			Assert.Equal("Y", Secure("Album_Image_9"));
		}
	}

	//==================================================================================
	// Priscilla's endings

	[Fact]
	public void ArrivingFromTheLibraryStartsPriscillaEnding1GirlMeetsBoy()
	{
		using (Play play = Saved("Priscilla", "1_12", "PlayGame", "5_5", "Map_1_9_Arrival"))
		{
			// The arrival flag is saved and its trigger is fired directly, starting the ending
			// without walking in.
			play.Run("trigger Map_1_9_Arrival");
			InOrder(Until(play, Title), "room 5_3", "Hero hidden", "EndingLabel: 600 year ago", "DemianSueBase walks to (5, 8)",
				"mPr_Ending_1_PrObj animates alpha", "csEvent_5_3_SueSit animates StandUp", "StoryPopup: [Atlas_UI_Image_2/ui_ending_im11]",
				"EndingLabel: after 600 year", "DemianDorothyBase walks to (8, 6)", "EndingLabel: Girl meets Boy", Title);
			Assert.Equal("Y", Secure("Album_Image_16"));
		}
	}

	[Fact]
	public void PriscillaEnding2GoodByeDearSGoesFromDorothyIn6_6ToSueIn4_7()
	{
		using (Play play = Saved("Priscilla", "6_6", "Priscilla_Ending_2"))
		{
			InOrder(Until(play, Title), "DemianDorothyBase walks to (2, 9)", "DemianDorothyBase hidden", "room 4_7",
				"camera size 0.5", "Hero walks to (6, 7)", "sound sound_2_79_crash_glass", "StoryPopup: [Atlas_UI_Image_2/ui_ending_im10]",
				"(14/14)", "EndingLabel: Good bye dear S", Title);
			Assert.Equal("Y", Secure("Album_Image_17"));
		}
	}

	[Fact]
	public void PriscillaEnding3GoesThrough7_1And7_2BackTo4_8AndTheCredits()
	{
		using (Play play = Saved("Priscilla", "4_8", "Priscilla_Ending_3"))
		{
			// Three rooms and the credits need more than the default 200 rounds.
			InOrder(Until(play, Title, 400), "Hero walks to (5, 7)", "DemianAiBase walks to (4, 5)", "room 7_1",
				"StoryPopup: [Atlas_UI_Image_1/ui_ending_im9]  (2/2)", "mEnding_3_SueObj shown", "room 7_2",
				"mEnding_5_Pr_obj animates alpha", "room 4_8", "mPriObj animates alpha", "StoryPopup: [Atlas_UI_Image_1/ui_ending_im5]",
				"music BGM_Mozart_Lacrimosa", "EndingCredit: [Atlas_UI_Image/ui_ending_credit]", "EndingLabel: Cessat, omai, cessate", Title);
			// This state flag is read from the game's `Info` data, while the album flags below
			// come from the secure store.
			Assert.Equal("Y", play.Info.GetStringData("Map_4_8_First_Anim_State"));
			foreach (string image in new[] { "Album_Image_18", "Album_Image_19", "Album_Image_20" })
				Assert.Equal("Y", Secure(image));
		}
	}

	//==================================================================================
	// Sue's endings in the library

	[Fact]
	public void SueEnding1SueWalksOffThroughTheBookcase()
	{
		using (Play play = Saved("Sue", "1_9", "Sue_Ending_1"))
		{
			// No album flag is checked for this ending.
			InOrder(Until(play, Title), "mBookCaseAnim animates Open", "DemianSueBase walks to (3, 5)", "sound sound_6_01_sue_laughs",
				"DemianSueBase walks to (3, 4)", "DemianSueBase hidden", "EndingLabel: :||", Title);
		}
	}

	[Fact]
	public void SueEnding2FineMeetsTheRealSueAndAi()
	{
		using (Play play = Saved("Sue", "1_9", "Sue_Ending_2"))
		{
			// "(10/10)" marks the final page of the paged popup before the story image.
			InOrder(Until(play, Title), "mBookCaseAnim animates Open", "sound sound_6_25_clock_chime", "DemianSueBase walks to (4, 5)",
				"mI_Sue animates alpha", "(10/10)", "StoryPopup: [Atlas_UI_Image_1/ui_ending_im6]", "EndingLabel: fine", Title);
			Assert.Equal("Y", Secure("Album_Image_10"));
		}
	}
}
