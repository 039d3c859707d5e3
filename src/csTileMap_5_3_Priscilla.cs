/*
 * Plays the first Priscilla ending as a scripted cutscene driven by string tags. CustomStart reads
 * the ending state once. Listener then advances one step per tag, and each step names the next tag
 * as the callback of a dialogue popup, a character walk, the black cover or a delayed Invoke
 * wrapper. CreateSue and CreateDorothy spawn characters from prefabs and start their walks only
 * when the state is Priscilla_Ending_1. Sue is spawned twice, the second time from another
 * position chosen through mSecondStart, and the last step reloads scene 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csTileMap_5_3_Priscilla : csEventTileMapBase 
{
	/// <summary>
	/// Spawn point for both Sue and Dorothy; step 1_23 overwrites it with
	/// mPr_Ending_1_Sue_Second_Pos, so any spawn after that step starts from the second position.
	/// </summary>
	public GameObject mPriscilla_Ending_1_StartPos;

	/// <summary>
	/// Sitting Sue, shown at 1_5 in place of the walking Sue and sent the StandUp trigger at 1_9;
	/// it gets this class as its listener before it is activated.
	/// </summary>
	public GameObject mPr_Ending_1_Sue_SitObj;
	/// <summary>
	/// Priscilla object, activated with an alpha trigger at 1_7 and hidden again at 1_18.
	/// </summary>
	public GameObject mPr_Ending_1_PrObj;
	/// <summary>
	/// Read only at 1_23, where it replaces the spawn point for Sue's second spawn.
	/// </summary>
	public GameObject mPr_Ending_1_Sue_Second_Pos;

	/// <summary>
	/// Walking Sue from CreateSue; destroyed and nulled at 1_18, then recreated at 1_23, and no
	/// step from 1_19 to 1_22 uses it.
	/// </summary>
	private GameObject mSueObj;
	/// <summary>
	/// Dorothy instance, created at 1_19 and walked again at 1_24.
	/// </summary>
	private GameObject mDorothyObj;

	/// <summary>
	/// Ending state read in CustomStart; CreateSue and CreateDorothy start their walks only when it
	/// equals Priscilla_Ending_1, so with any other value the spawned characters stand idle and no
	/// walk callback continues the chain.
	/// </summary>
	private string mState = string.Empty;

	/// <summary>
	/// False for Sue's first spawn; set true at 1_23 so CreateSue walks her to (8,5) and continues
	/// at 1_24 instead of 1_2.
	/// </summary>
	private bool mSecondStart = false;

	//**-Overrides						
	//---------------------------------------------
	//	-public
	//---------------------------------------------

	public override void CustomStart()
	{
		base.CustomStart();

		// Read once here, so later steps keep this value even if the stored data changes during
		// the cutscene.
		mState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
	}


	//**-Listeners
	//--------------------------------------------------------
	//  -public
	//--------------------------------------------------------

	public override void Listener(string _tag = "",Dictionary<string,string> _info = null)
	{
		//--------------------------------------------------------
		//	Priscilla_Ending_1
		//--------------------------------------------------------

		if(_tag == "Priscilla_Ending_1")
		{
			// Entry step of the chain, reached when some caller sends Priscilla_Ending_1; the
			// label stays up through the first conversation until 1_3 hides it.
			mPlayController.ShowEndingLabel("600 year ago");
			// Invoke finds the wrapper method by its name string, so renaming the private wrapper
			// below stops this step without a compile error.
			Invoke("Priscilla_Ending_1_1",3.0f);
		}


		else if(_tag == "Priscilla_Ending_1_1")
		{
			// CreateSue walks the new Sue to (5,8), and her arrival continues at 1_2.
			CreateSue();
		}


		else if(_tag == "Priscilla_Ending_1_2")
		{
			// Each entry pairs a localized line with the portrait sprite shown beside it; the
			// popup's callback tag is 1_3.
			List<ConversationData> list = new List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_5_3_12"),"ui_gameplay_sue2_smile"));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_georg_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_3"),"ui_gameplay_georg_spooky"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_4"),"ui_gameplay_georg_spooky"));

			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_3");
		}


		else if(_tag == "Priscilla_Ending_1_3")
		{
			// Hides the label from the entry step, then raises the black cover, whose callback
			// runs 1_4.
			mPlayController.HideEndingLabel();
			mPlayController.EnableBlackCoverUnderUI(this,"Priscilla_Ending_1_4");
		}

		else if(_tag == "Priscilla_Ending_1_4")
		{
			// Speed is raised to 100 while the cover from 1_3 is up and put back to 1.5 at 1_5, so
			// the walks at AnimationEnd and 1_12 use the normal speed.
			mSueObj.GetComponent<csCharacterNav>().mSpeed = 100.0f;
			// No branch here handles the callback tag Not, so arrival does nothing; the
			// conversation below starts at once without waiting for the walk.
			mSueObj.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(3,7),"RIGHT",this,"Not");


			List<ConversationData> list = new List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_7_9_5"),"ui_gameplay_maria_pathetic"));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_georg_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_6"),"ui_gameplay_maria_pathetic"));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_georg_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_7"),"ui_gameplay_maria_pathetic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_8"),"ui_gameplay_georg_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_9"),"ui_gameplay_maria_spooky"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_10"),"ui_gameplay_georg_upset"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_11"),"ui_gameplay_georg_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_12"),"ui_gameplay_maria_sad"));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_georg_basic"));



			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_5");
		}


		else if(_tag == "Priscilla_Ending_1_5")
		{
			// The walking Sue is hidden, not destroyed, and the sitting object takes her place;
			// AnimationEnd shows the walking one again.
			mSueObj.GetComponent<csCharacterNav>().mSpeed = 1.5f;
			mSueObj.SetActive(false);
			// The listener is assigned before activation, so calls from the sitting object reach
			// this Listener.
			mPr_Ending_1_Sue_SitObj.GetComponent<csEvent_5_3_SueSit>().mListener = this;
			mPr_Ending_1_Sue_SitObj.SetActive(true);


			// Removing the cover continues at 1_6, with Sue already sitting.
			mPlayController.DisableBlackCoverUnderUI(this,"Priscilla_Ending_1_6");
		}


		else if(_tag == "Priscilla_Ending_1_6")
		{
			List<ConversationData> list = new List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_sue2_smile"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_13"),"ui_gameplay_sue2_basic"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_14"),"ui_gameplay_unknown_basic"));

			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_7");
		}



		else if(_tag == "Priscilla_Ending_1_7")
		{
			csBGMManager.PlayEffect("sound_5_13_fade_in_fade_out");
			// Activated before the trigger is set, because an inactive object's Animator does not
			// run; 1_8 follows 0.5 seconds later through an Invoke wrapper.
			mPr_Ending_1_PrObj.SetActive(true);
			mPr_Ending_1_PrObj.GetComponent<Animator>().SetTrigger("alpha");

			Invoke("Priscilla_Ending_1_8",0.5f);
		}


		else if(_tag == "Priscilla_Ending_1_8")
		{
			List<ConversationData> list = new List<ConversationData>();
			list.Add(ConversationData.CreateData(LO.String("text_7_9_15"),"ui_gameplay_sue2_smile"));

			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c1"),"ui_gameplay_priscilla1_spooky"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_16"),"ui_gameplay_priscilla1_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_17"),"ui_gameplay_sue2_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_18"),"ui_gameplay_sue2_smile"));

			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c1"),"ui_gameplay_priscilla1_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_19"),"ui_gameplay_priscilla1_basic"));
			list.Add(ConversationData.CreateData(LO.String("text_7_4_5"),"ui_gameplay_sue2_sneaky"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_20"),"ui_gameplay_sue2_smile"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_21"),"ui_gameplay_priscilla1_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_22"),"ui_gameplay_sue2_smile"));








			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_9");
		}





		else if(_tag == "Priscilla_Ending_1_9")
		{
			// No callback is passed here; this class never sends AnimationEnd itself, so the chain
			// resumes only when an outside caller sends that tag.
			mPr_Ending_1_Sue_SitObj.GetComponent<Animator>().SetTrigger("StandUp");
		}

		else if(_tag == "AnimationEnd")
		{
			// The hidden walking Sue is shown again and walks to (5,8); her arrival starts the
			// long conversation at 1_10.
			mSueObj.SetActive(true);
			mSueObj.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(5,8),"RIGHT",this,"Priscilla_Ending_1_10");
		}

		else if(_tag == "Priscilla_Ending_1_10")
		{
			List<ConversationData> list = new List<ConversationData>();

			list.Add(ConversationData.CreateData(LO.String("text_7_9_23"),"ui_gameplay_sue2_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_24"),"ui_gameplay_priscilla1_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_25"),"ui_gameplay_sue2_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_26"),"ui_gameplay_priscilla1_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_27"),"ui_gameplay_sue2_smile"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_28"),"ui_gameplay_priscilla1_basic"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_29"),"ui_gameplay_priscilla1_spooky"));

			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_sue2_basic"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_30"),"ui_gameplay_priscilla1_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_31"),"ui_gameplay_sue2_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_32"),"ui_gameplay_priscilla1_smile"));

			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c1"),"ui_gameplay_sue2_sneaky"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_33"),"ui_gameplay_priscilla1_spooky"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_34"),"ui_gameplay_sue2_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_35"),"ui_gameplay_sue2_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_36"),"ui_gameplay_priscilla1_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_37"),"ui_gameplay_sue2_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_38"),"ui_gameplay_priscilla1_sad"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_39"),"ui_gameplay_sue2_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_40"),"ui_gameplay_sue2_smile"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_41"),"ui_gameplay_priscilla1_smile"));



			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_11");
		}



		else if(_tag == "Priscilla_Ending_1_11")
		{
			// The cover goes up again, and its callback runs 1_12.
			mPlayController.EnableBlackCoverUnderUI(this,"Priscilla_Ending_1_12");
		}


		else if(_tag == "Priscilla_Ending_1_12")
		{
			// Sue walks at the normal speed with no follow-up tag while the conversation below
			// runs.
			mSueObj.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(8,5),"RIGHT",this,"Not");


			List<ConversationData> list = new List<ConversationData>();

			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_maria_pathetic"));
			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_maria_pathetic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_42"),"ui_gameplay_maria_puzzled"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_43"),"ui_gameplay_georg_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_44"),"ui_gameplay_maria_puzzled"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_45"),"ui_gameplay_georg_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_46"),"ui_gameplay_maria_basic"));




			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_13");
		}



		else if(_tag == "Priscilla_Ending_1_13")
		{
			// Only waits 0.8 seconds before the story popup step.
			Invoke("Priscilla_Ending_1_14",0.8f);
		}

		else if(_tag == "Priscilla_Ending_1_14")
		{
			// A one-page story popup: its image is looked up by file name inside the named atlas,
			// and each message is a converted string key, a colon and a localized line.
			List<StoryData> list = new List<StoryData>();

			StoryData story = new StoryData();
			story.mImageFileName = "ui_ending_im11";
			story.mAtlasFileName = "Atlas_UI_Image_2";
			story.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage59") + ": " + LO.String("text_7_9_47"));
			story.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage58") + ": " + LO.String("text_7_9_48"));
			story.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage59") + ": " + LO.String("text_7_9_49"));




			list.Add(story);

			mPlayController.ShowStoryPopup(list,this,"Priscilla_Ending_1_15");

			// Stores Y under Album_Image_16 in the player store as the popup opens, without
			// waiting for the popup's callback.
			csPlayerSecure.GetInstance().SetString("Album_Image_16","Y");
		}


		else if(_tag == "Priscilla_Ending_1_15")
		{
			List<ConversationData> list = new List<ConversationData>();

			list.Add(ConversationData.CreateData(LO.String("text_7_9_50"),"ui_gameplay_georg_basic"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_51"),"ui_gameplay_maria_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_52"),"ui_gameplay_georg_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_53"),"ui_gameplay_maria_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_54"),"ui_gameplay_georg_upset"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_55"),"ui_gameplay_maria_basic"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_56"),"ui_gameplay_maria_smile"));


			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_16");
		}


		else if(_tag == "Priscilla_Ending_1_16")
		{
			// The footsteps effect plays for 0.8 seconds; 1_17 stops it by the same name before
			// the next conversation.
			csBGMManager.PlayEffect("sound_2_11_footsteps");

			Invoke("Priscilla_Ending_1_17",0.8f);
		}


		else if(_tag == "Priscilla_Ending_1_17")
		{
			csBGMManager.StopEffect("sound_2_11_footsteps");

			List<ConversationData> list = new List<ConversationData>();

			list.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_georg_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_57"),"ui_gameplay_georg_spooky"));

			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_18");
		}



		else if(_tag == "Priscilla_Ending_1_18")
		{
			// Destroy removes Sue at the end of the frame; the field is cleared at once, and 1_23
			// makes a new Sue.
			Destroy(mSueObj);
			mSueObj = null;

			// Priscilla is hidden and the label shows for three seconds before 1_19.
			mPr_Ending_1_PrObj.SetActive(false);
			mPlayController.ShowEndingLabel("after 600 year");
			Invoke("Priscilla_Ending_1_19",3.0f);
		}

		else if(_tag == "Priscilla_Ending_1_19")
		{
			// The cover is removed with a null listener, so no tag follows it; the chain continues
			// from CreateDorothy's walk, which ends at 1_20.
			mPlayController.DisableBlackCoverUnderUI(null,"");
			CreateDorothy();
		}




		else if(_tag == "Priscilla_Ending_1_20")
		{
			mPlayController.HideEndingLabel();

			// Single-line popup variant; its callback 1_21 only waits 0.5 seconds before 1_22.
			mPlayController.ShowCharacterMessagePopup(LO.String("text_7_2_1"),"ui_gameplay_dorothy_basic",this,"Priscilla_Ending_1_21");
		}


		else if(_tag == "Priscilla_Ending_1_21")
		{
			Invoke("Priscilla_Ending_1_22",0.5f);
		}

		else if(_tag == "Priscilla_Ending_1_22")
		{
			List<ConversationData> list = new List<ConversationData>();

			list.Add(ConversationData.CreateData(LO.SysString("sys_event_q2"),"ui_gameplay_dorothy_basic"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_58"),"ui_gameplay_dorothy_sad"));

			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_23");
		}


		else if(_tag == "Priscilla_Ending_1_23")
		{
			// Changing the spawn point and setting mSecondStart before CreateSue makes the second
			// Sue start at the second position and walk to (8,5), continuing at 1_24.
			mPriscilla_Ending_1_StartPos = mPr_Ending_1_Sue_Second_Pos;
			mSecondStart = true;
			CreateSue();
		}

		else if(_tag == "Priscilla_Ending_1_24")
		{
			// Dorothy, standing where her walk from 1_19 ended, walks to (8,6) facing up, and
			// arrival runs 1_25.
			mDorothyObj.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(8,6),"UP",this,"Priscilla_Ending_1_25");
		}

		else if(_tag == "Priscilla_Ending_1_25")
		{
			List<ConversationData> list = new List<ConversationData>();


			list.Add(ConversationData.CreateData(LO.String("text_7_9_59"),"ui_gameplay_dorothy_upset"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_60"),"ui_gameplay_sue1_smile"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_61"),"ui_gameplay_dorothy_delight"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_22"),"ui_gameplay_sue1_sneaky"));

			list.Add(ConversationData.CreateData(LO.String("text_7_9_62"),"ui_gameplay_sue1_smile"));
			list.Add(ConversationData.CreateData(LO.String("text_7_9_63"),"ui_gameplay_dorothy_delight"));


			mPlayController.ShowCharacterUserMessagePopup(list,this,"Priscilla_Ending_1_26");
		}


		else if(_tag == "Priscilla_Ending_1_26")
		{
			// The cover goes up once more, and its callback runs 1_27.
			mPlayController.EnableBlackCoverUnderUI(this,"Priscilla_Ending_1_27");
		}

		else if(_tag == "Priscilla_Ending_1_27")
		{
			// Final label; after one second END reloads the first scene.
			mPlayController.ShowEndingLabel("Girl meets Boy");
			Invoke("END",1.0f);
		}
	}

	/// <summary>
	/// Called only by name through Invoke at 1_27; loading build index 0 ends this cutscene and
	/// unloads this map's objects.
	/// </summary>
	private void END()
	{
		Application.LoadLevel(0);
	}

	//**-Invokes
	//----------------------------------------------------
	//		-Listener
	//----------------------------------------------------

	private void Priscilla_Ending_1_1()
	{
		// Invoke cannot pass arguments, so each wrapper re-enters Listener with its own step's
		// tag.
		Listener("Priscilla_Ending_1_1");
	}

	private void Priscilla_Ending_1_8()
	{
		Listener("Priscilla_Ending_1_8");
	}

	private void Priscilla_Ending_1_10()
	{
		Listener("Priscilla_Ending_1_10_1");
	}

	private void Priscilla_Ending_1_14()
	{
		Listener("Priscilla_Ending_1_14");
	}
	
	private void Priscilla_Ending_1_17()
	{
		Listener("Priscilla_Ending_1_17");
	}

	private void Priscilla_Ending_1_19()
	{
		Listener("Priscilla_Ending_1_19");
	}


	private void Priscilla_Ending_1_22()
	{
		Listener("Priscilla_Ending_1_22");
	}









	//**-Privates
	//-----------------------------------------------------
	//CreateSue
	//-----------------------------------------------------

	private void CreateSue()
	{
		// Sue comes from the DemianSueBase prefab and is parented under the play controller's map
		// container.
		csPlayGameController playController = mPlayObject.GetComponent<csPlayGameController>();
		
		mSueObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSueBase");
		mSueObj.transform.parent = playController.mMapContainer.transform;
		
		csCharacterNav characterNav = mSueObj.GetComponent<csCharacterNav>();
		// The tile controller on this object and the current spawn point are both set on the nav
		// before the walk below starts.
		characterNav.mTileController = gameObject.GetComponent<csTileController>();
		characterNav.mStartPosition = mPriscilla_Ending_1_StartPos;
		mSueObj.transform.position = mPriscilla_Ending_1_StartPos.transform.position;
		// The child character controller is disabled, yet it is still handed to the nav as
		// mPlayerController.
		mSueObj.GetComponentInChildren<csCharacterController>().enabled = false;
		characterNav.mAnimator = mSueObj.GetComponentInChildren<Animator>();
		characterNav.SetCharAnimState("UP_idle");
		characterNav.mPlayerController = mSueObj.GetComponentInChildren<csCharacterController>();


		// With any other state Sue is left idle facing up, and no callback continues the chain.
		if(mState == "Priscilla_Ending_1")
		{
			if(!mSecondStart)
			{
				// The gate sound plays only on the first spawn.
				csBGMManager.PlayEffect("sound_7_04_fxmaker02_dungeon_gates");

				characterNav.MoveAndShowDirection(new Vector2(5,8),"DOWN",this,"Priscilla_Ending_1_2");
			}

			else if(mSecondStart)
			{
				characterNav.MoveAndShowDirection(new Vector2(8,5),"DOWN",this,"Priscilla_Ending_1_24");
			}

			
		}
	}
	

	private void CreateDorothy()
	{
		// Built like Sue from DemianDorothyBase at the current spawn point, but her child
		// controller is left enabled.
		csPlayGameController playController = mPlayObject.GetComponent<csPlayGameController>();
		
		mDorothyObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianDorothyBase");
		mDorothyObj.transform.parent = playController.mMapContainer.transform;
		
		csCharacterNav characterNav = mDorothyObj.GetComponent<csCharacterNav>();
		characterNav.mTileController = gameObject.GetComponent<csTileController>();
		characterNav.mStartPosition = mPriscilla_Ending_1_StartPos;
		mDorothyObj.transform.position = mPriscilla_Ending_1_StartPos.transform.position;
		characterNav.mAnimator = mDorothyObj.GetComponentInChildren<Animator>();
		characterNav.mPlayerController = mDorothyObj.GetComponentInChildren<csCharacterController>();
		characterNav.SetCharAnimState("UP_idle");


		
		if(mState == "Priscilla_Ending_1")
		{
			// The camera follows Dorothy with the callback tag Not, which no branch here handles.
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(mDorothyObj,200,this,"Not");


			csBGMManager.PlayEffect("sound_7_04_fxmaker02_dungeon_gates");

			// Arrival at (5,8) continues at 1_20.
			characterNav.MoveAndShowDirection(new Vector2(5,8),"UP",this,"Priscilla_Ending_1_20");

		}
	}
}
