/*
 * Runs another ending as two passes over this map, chosen by the stored flag
 * "Map_4_8_First_Anim_State". On the first pass, the player walks in, Sue and Ai spawn and walk
 * in, and a long conversation plays. CompulsionMapMove then sends the player to another map, and
 * CreateAi writes the flag as "Y". When the map starts with the flag "Y", Sue appears at
 * mSecondPos and the sequence continues: mPriObj fades in, more dialogue plays, then a story
 * image, the credits and a return to the main scene. Each step calls Listener back with the next
 * tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_4_8_Controller : csEventTileMapBase
{	
	public GameObject mStartPos;
	public GameObject mSecondPos;
	public GameObject mPriObj;
	GameObject mSueObj;
	/// <summary>
	/// Set only by CreateSue and CreateAi; mSueObj is read later in "Priscilla_Ending_3_2_2_1".
	/// </summary>
	GameObject mAiObj;

	public override void CustomStart ()
	{
		base.CustomStart ();
		// The ending check and the first moves run from TempStart, 0.5 s after the base start.
		Invoke ("TempStart" , 0.5F);
		csBGMManager.PlayBGM ("BGM_sue_theme_devil_time");
	}

	void TempStart ()
	{
		string endingState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
		if (endingState == "Priscilla_Ending_3")
		{
			string anim_state = mInfoController.GetStringData ("Map_4_8_First_Anim_State");
			// The aura removal and adult animator swap happen only on the first pass.
			if (anim_state != "Y")
			{
				mPlayController.DestroyAura ();
				mPlayController.mPlayerObject.GetComponentInChildren<Animator> ().runtimeAnimatorController = Resources.Load ("images/object_animation/character_priscilla/Priscilla_Adult") as RuntimeAnimatorController;
				mPlayController.mPlayerObject.GetComponent<csCharacterNav>().SetCharAnimState("UP_idle");
			}
			// Lifting the cover reports "Start", and that branch picks the pass from the same
			// flag.
			mPlayController.DisableBlackCoverUnderUI (this, "Start");
		}
	}

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "Start")
		{
			string anim_state = mInfoController.GetStringData ("Map_4_8_First_Anim_State");
			if (anim_state != "Y")
			{
				// First pass: walk to (5, 7) facing up, then a one-line popup, then
				// "Priscilla_Ending_3_1".
				mPlayController.mPlayerObject.GetComponent<csCharacterNav> ().MoveAndShowDirection (new Vector2 (5F, 7F), "UP", this, "Priscilla_Ending_3");
			}
			else
			{
				// Overwrites the start position field, so CreateSue places Sue at mSecondPos on
				// this pass.
				mStartPos = mSecondPos;
				CreateSue ();
			}
		}
		else if (_tag == "Priscilla_Ending_3")
		{			
			mPlayController.ShowCharacterMessagePopup (LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_basic", this, "Priscilla_Ending_3_1");
		}
		else if (_tag == "Priscilla_Ending_3_1")
		{
			// Sue and Ai both spawn at mStartPos, with Ai 0.8 s later. Sue's walk reports "Not",
			// which has no branch, so Ai's arrival is what starts the conversation.
			CreateSue ();
			Invoke ("CreateAi", 0.8F);
		}
		else if (_tag == "Priscilla_Ending_3_2")
		{
			List<ConversationData> list = new List<ConversationData> ();
			list.Add (ConversationData.CreateData (LO.String("text_7_11_1"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_3"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_2"), "ui_gameplay_ai_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_3"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_4"), "ui_gameplay_ai_upset"));
			list.Add (ConversationData.CreateData (LO.String("text_7_5_47"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_8_6"), "ui_gameplay_ai_spooky"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_5"), "ui_gameplay_ai_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_6"), "ui_gameplay_sue1_smile"));			
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_7"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_4_5"), "ui_gameplay_sue1_sneaky"));				
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_8"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_9"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_10"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_11"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_12"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_13"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_14"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_5_47"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_15"), "ui_gameplay_sue1_upset"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_16"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_17"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_18"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_19"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c2"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_20"), "ui_gameplay_priscilla1_sad"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_21"), "ui_gameplay_ai_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_22"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_23"), "ui_gameplay_ai_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_5_47"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_24"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_25"), "ui_gameplay_ai_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_26"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_27"), "ui_gameplay_priscilla1_sad"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_28"), "ui_gameplay_sue1_smile"));
			mPlayController.ShowCharacterUserMessagePopup (list, this, "Priscilla_Ending_3_3");
		}
		else if (_tag == "Priscilla_Ending_3_3")
		{
			// Moves the player to another map at (7, 1) facing down. No callback is given, so the
			// first pass ends here; the flag set in CreateAi makes the next start take the second
			// pass.
			mPlayController.CompulsionMapMove (new Vector2 (7F, 1F), "DOWN", new Vector2 (13F, 10F));			
		}
		else if (_tag == "Priscilla_Ending_3_2_1")
		{	
			// Second pass begins here, reached from the popup in CreateSue.
			csBGMManager.PlayEffect ("sound_5_13_fade_in_fade_out");
			mPriObj.SetActive (true);
			// The "alpha" trigger is set on mPriObj's Animator right after activation, so that
			// Animator must define it.
			mPriObj.GetComponent<Animator>().SetTrigger("alpha");
			Invoke ("Priscilla_Ending_3_2_2", 0.5F);
		}
		else if (_tag == "Priscilla_Ending_3_2_2")
		{
			List<ConversationData> list = new List<ConversationData> ();
			list.Add (ConversationData.CreateData (LO.String("text_7_11_38"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_39"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_40"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_57"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c2"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_41"), "ui_gameplay_priscilla1_sad"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_42"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_43"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_44"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_45"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_46"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c2"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_47"), "ui_gameplay_priscilla1_sad"));			
			list.Add (ConversationData.CreateData (LO.String("text_7_4_5"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_48"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_sad"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_21"), "ui_gameplay_priscilla1_sad"));
			mPlayController.ShowCharacterUserMessagePopup (list, this, "Priscilla_Ending_3_2_2_1");
		}
		else if (_tag == "Priscilla_Ending_3_2_2_1")
		{
			// Sue faces down, and the dialogue resumes 0.5 s later through the forwarder.
			mSueObj.GetComponent<csCharacterNav>().SetCharAnimState("DOWN_idle");
			Invoke ("Priscilla_Ending_3_2_3" ,0.5F);			
		}
		else if (_tag == "Priscilla_Ending_3_2_3")
		{
			List<ConversationData> list = new List<ConversationData> ();
			list.Add (ConversationData.CreateData (LO.String("text_7_11_49"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_50"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_sad"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_51"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_52"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_8_9"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_2_6"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_53"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_54"), "ui_gameplay_sue1_upset"));
			list.Add (ConversationData.CreateData (LO.String("text_7_11_55"), "ui_gameplay_priscilla1_smile"));			
			mPlayController.ShowCharacterUserMessagePopup (list, this, "Priscilla_Ending_3_2_4");
		}
		else if (_tag == "Priscilla_Ending_3_2_4")
		{
			mPlayController.EnableBlackCoverUnderUI (this, "Priscilla_Ending_3_2_5");
		}
		else if (_tag == "Priscilla_Ending_3_2_5")
		{
			List<StoryData> list = new List<StoryData> ();
			StoryData storyData = new StoryData ();
			storyData.mImageFileName = "ui_ending_im5";
			storyData.mAtlasFileName = "Atlas_UI_Image_1";
			storyData.mMessageContainer.Add (csUIStringConverter.StringKeyMessage ("StringKeyMessage36") + ": " + LO.String ("text_7_11_56"));
			list.Add (storyData);
			mPlayController.ShowStoryPopup (list, this, "Priscilla_Ending_3_2_6");	
			// The album flag is written as soon as the story popup is shown.
			csPlayerSecure.GetInstance ().SetString ("Album_Image_20", "Y");
		}
		else if (_tag == "Priscilla_Ending_3_2_6")
		{		
			// The music switches before the credits; the credits' completion leads to the ending
			// label.
			csBGMManager.PlayBGM ("BGM_Mozart_Lacrimosa");
			mPlayController.ShowEndingCredit (this, "Priscilla_Ending_3_2_7");
		}
		else if (_tag == "Priscilla_Ending_3_2_7")
		{
			mPlayController.ShowEndingLabel ("Cessat, omai, cessate");
			// END returns to the main scene through MoveMainScene 1.5 s after the label.
			Invoke ("END", 1.5F);
		}

		
	}

	void END ()
	{
		mPlayController.MoveMainScene ();
	}

	/// <summary>
	/// These forwarders let Invoke, which takes only a method name, resume Listener at a tag; their
	/// names must match the Invoke strings.
	/// </summary>
	void Priscilla_Ending_3_2_2()
	{
		Listener ("Priscilla_Ending_3_2_2", null);
	}

	void Priscilla_Ending_3_2_3()
	{
		Listener ("Priscilla_Ending_3_2_3", null);
	}

	/// <summary>
	/// Spawns Sue under the map container at mStartPos, which is mSecondPos on the second pass. Its
	/// csCharacterController is disabled, but nav is still given it along with the tile controller
	/// and Animator.
	/// </summary>
	void CreateSue()
	{		
		csPlayGameController ctrl = mPlayObject.GetComponent<csPlayGameController> ();		
		mSueObj = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ("DemianSueBase");
		mSueObj.transform.parent = ctrl.mMapContainer.transform;
		
		csCharacterNav nav = mSueObj.GetComponent<csCharacterNav> ();
		nav.mTileController = gameObject.GetComponent<csTileController>();
		nav.mStartPosition = mStartPos;
		mSueObj.transform.position = mStartPos.transform.position;
		mSueObj.GetComponentInChildren<csCharacterController> ().enabled = false;
		nav.mAnimator = mSueObj.GetComponentInChildren<Animator> ();
		nav.mPlayerController = mSueObj.GetComponentInChildren<csCharacterController>();
		nav.SetCharAnimState ("DOWN_idle");

		string anim_state = mInfoController.GetStringData ("Map_4_8_First_Anim_State");
		// First pass: Sue walks to (5, 5) facing down and her callback is ignored. Second pass:
		// Sue faces up, and a popup leads to "Priscilla_Ending_3_2_1".
		if (anim_state != "Y")
		{
			nav.MoveAndShowDirection (new Vector2 (5F, 5F), "DOWN", this, "Not");
		}
		else
		{
			nav.SetCharAnimState ("UP_idle");
			mPlayController.ShowCharacterMessagePopup (LO.SysString("sys_event_c1"), "ui_gameplay_sue1_sneaky", this, "Priscilla_Ending_3_2_1");
		}
	}

	/// <summary>
	/// Spawns Ai at mStartPos as CreateSue does, but leaves Ai's csCharacterController enabled.
	/// </summary>
	void CreateAi()
	{		
		csPlayGameController ctrl = mPlayObject.GetComponent<csPlayGameController> ();		
		mAiObj = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ("DemianAiBase");
		mAiObj.transform.parent = ctrl.mMapContainer.transform;
		
		csCharacterNav nav = mAiObj.GetComponent<csCharacterNav> ();
		nav.mTileController = gameObject.GetComponent<csTileController>();
		nav.mStartPosition = mStartPos;
		mAiObj.transform.position = mStartPos.transform.position;		
		nav.mAnimator = mAiObj.GetComponentInChildren<Animator> ();
		nav.mPlayerController = mAiObj.GetComponentInChildren<csCharacterController>();
		nav.SetCharAnimState ("DOWN_idle");

		string anim_state = mInfoController.GetStringData ("Map_4_8_First_Anim_State");
		// The flag is read before it is written below, so on the first pass Ai walks to (4, 5) and
		// reports "Priscilla_Ending_3_2" to start the long conversation.
		if (anim_state != "Y")
		{
			nav.MoveAndShowDirection (new Vector2 (4F, 5F), "DOWN", this, "Priscilla_Ending_3_2");
		}
		else
		{			
			mPlayController.ShowCharacterMessagePopup (LO.SysString("sys_event_c1"), "ui_gameplay_sue1_sneaky", this, "Priscilla_Ending_3__2_1");
		}
		// Marks the first pass done at once, before the walk and conversation finish; a later
		// start of this map that reads the flag as "Y" takes the second pass.
		mInfoController.SetStringData ("Map_4_8_First_Anim_State", "Y");
				
	}
}
