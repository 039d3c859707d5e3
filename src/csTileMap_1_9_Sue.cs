/*
 * Plays out two scripted endings on this map, chosen by the "CURRENT_ENDING_STATE_LEVEL" string
 * that CustomStart caches in mState. "Sue_Ending_1_Start" spawns a character, walks it in and
 * opens a chain of Listener tags, each step handing this object and the next tag to a popup, move
 * or fade call. Delayed steps go through Invoke and small wrappers that re-enter Listener. The
 * endings share steps up to "Sue_Ending_1_2", then split. Ending 2 spawns a second instance,
 * replaces the first with mI_Sue and unlocks an album image. Both end by reloading scene 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_9_Sue : csEventTileMapBase 
{
	public GameObject mSueEnding_1_Start_Pos;
	public GameObject mRealSueEnding_1_Start_Pos;
	public GameObject mI_Sue;
	GameObject mSueObj;
	GameObject mRealSueObj;
	/// <summary>
	/// Empty until CustomStart runs. While it is empty, CreateSue spawns the character without
	/// moving it, so no dialogue step follows.
	/// </summary>
	string mState = "";
	
	//Overrides

	public override void CustomStart()
	{
		base.CustomStart();
		
		mState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
	}
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		// Unlike the tile events, this Listener does not call base.Listener, so the base class is
		// not handed these tags from here.
		if(_tag == "Sue_Ending_1_Start")
		{
			CreateSue();
		}
		else if (_tag == "Sue_Ending_1_1")
		{
			// This step is shared by both endings. "Sue_Ending_1_2" is where the paths split on
			// mState, and with any other mState value the chain stops there.
			mPlayController.ShowCharacterMessagePopup(LO.String("text_7_8_1"),"ui_gameplay_sue2_sneaky",this,"Sue_Ending_1_2");
		}
		
		else if (_tag == "Sue_Ending_1_2")
		{
			//+ Ending 1
			if(mState == "Sue_Ending_1")
			{
				csBGMManager.PlayEffect("sound_6_01_sue_laughs");
				// Invoke only calls a parameterless method by name after a delay, so the
				// Sue_Ending_1_3 wrapper below re-enters Listener with the matching tag after 0.5
				// seconds.
				Invoke("Sue_Ending_1_3",0.5f);
			}
			//+ Ending 2
			else if (mState == "Sue_Ending_2")
			{
				csBGMManager.PlayEffect("sound_6_25_clock_chime");
				Invoke("Sue_Ending_2_1",1f);
			}
		}
		else if (_tag == "Sue_Ending_1_3")
		{
			mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c1"),"ui_gameplay_sue2_smile",this,"Sue_Ending_1_4");
		}
		else if (_tag == "Sue_Ending_1_4")
		{
			mSueObj.GetComponent<csCharacterNav>().SetCharAnimState("UP_idle");
			mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_q2"),"ui_gameplay_sue2_basic",this,"Sue_Ending_1_5");
		}
		else if (_tag == "Sue_Ending_1_5")
		{
			// Walks the character to (3,4) facing up, with "Sue_Ending_1_6" as the follow-up tag,
			// which hides it.
			mSueObj.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(3,4),"UP",this,"Sue_Ending_1_6");
		}
		else if (_tag == "Sue_Ending_1_6")
		{
			mSueObj.SetActive(false);
			mPlayController.EnableBlackCoverUnderUI(this,"Sue_Ending_1_7");
		}
		else if (_tag == "Sue_Ending_1_7")
		{
			
			mPlayController.ShowEndingLabel(":||");
			Invoke("END",1);
		}
		
		//2
		else if (_tag == "Sue_Ending_2_1")
		{
			mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c1"),"ui_gameplay_sue2_smile",this,"Sue_Ending_2_2");
		}
		else if (_tag == "Sue_Ending_2_2")
		{
			// mSueObj is still the instance CreateSue made. Ending 2 reuses it until
			// "Sue_Ending_2_5" destroys it.
			mSueObj.GetComponent<csCharacterNav>().SetCharAnimState("RIGHT_idle");
			
			List<ConversationData> texts = new List<ConversationData>();
			
			
			texts.Add(ConversationData.CreateData(LO.SysString("sys_event_q2"),"ui_gameplay_sue2_basic"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_2"),"ui_gameplay_sue2_basic"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_3"),"ui_gameplay_unknown_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(texts,this,"Sue_Ending_2_3");
		}
		else if (_tag == "Sue_Ending_2_3")
		{
			CreateRealSue();
		}
		else if (_tag == "Sue_Ending_2_4")
		{
			List<ConversationData> texts = new List<ConversationData>();
			
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_4"),"ui_gameplay_sue2_basic"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_5"),"ui_gameplay_sue1_sneaky"));
			
			mPlayController.ShowCharacterUserMessagePopup(texts,this,"Sue_Ending_2_5");
		}
		else if (_tag == "Sue_Ending_2_5")
		{
			csBGMManager.PlayEffect("sound_7_08_magic_shield");
			
			// From here mSueObj refers to a destroyed object, and no later ending-2 step touches
			// it. mI_Sue takes its place on screen.
			Destroy(mSueObj);
			
			mI_Sue.SetActive(true);
			
			mI_Sue.GetComponent<Animator>().SetTrigger("alpha");
			
			Invoke("Sue_Ending_2_6",0.5f);
		}
		else if (_tag == "Sue_Ending_2_6")
		{
			List<ConversationData> texts = new List<ConversationData>();
			
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_6"),"ui_gameplay_ai_basic"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_7"),"ui_gameplay_sue1_smile"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_8"),"ui_gameplay_ai_basic"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_9"),"ui_gameplay_sue1_smile"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_10"),"ui_gameplay_ai_upset"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_4_5"),"ui_gameplay_sue1_sneaky"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_11"),"ui_gameplay_ai_upset"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_12"),"ui_gameplay_sue1_smile"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_8_13"),"ui_gameplay_ai_lol"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_5_47"),"ui_gameplay_sue1_sneaky"));
			
			
			
			
			mPlayController.ShowCharacterUserMessagePopup(texts,this,"Sue_Ending_2_7");
		}
		else if (_tag == "Sue_Ending_2_7")
		{
			mPlayController.EnableBlackCoverUnderUI(this,"Sue_Ending_2_8");
		}
		else if (_tag == "Sue_Ending_2_8")
		{
			
			List<StoryData> texts = new List<StoryData>();
			
			StoryData data = new StoryData();
			
			data.mImageFileName = "ui_ending_im6";
			data.mAtlasFileName = "Atlas_UI_Image_1";
			
			// Each line joins a key message from csUIStringConverter, ": " and a localized string.
			data.mMessageContainer.Add( csUIStringConverter.StringKeyMessage( "StringKeyMessage36" ) + ": " + LO.String("text_7_8_14"));
			data.mMessageContainer.Add( csUIStringConverter.StringKeyMessage( "StringKeyMessage54" ) + ": " + LO.SysString("sys_event_q2"));
			data.mMessageContainer.Add( csUIStringConverter.StringKeyMessage( "StringKeyMessage54" ) + ": " + LO.String("text_7_8_15"));
			data.mMessageContainer.Add( csUIStringConverter.StringKeyMessage( "StringKeyMessage36" ) + ": " + LO.String("text_7_8_16"));
			
			
			texts.Add(data);
			
			
		
			mPlayController.ShowStoryPopup(texts,this,"Sue_Ending_2_9");
			
			
			// The album flag is written right after the popup call, without waiting for
			// "Sue_Ending_2_9".
			csPlayerSecure.GetInstance().SetString("Album_Image_10","Y");

		}
		else if (_tag == "Sue_Ending_2_9")
		{
			mPlayController.ShowEndingLabel("fine");
			Invoke("END",1);
		}
	}
	void END()
	{
		Application.LoadLevel(0);
	}
	void Sue_Ending_1_3()
	{
		Listener("Sue_Ending_1_3",null); 
	}
	void Sue_Ending_2_1()
	{
		Listener("Sue_Ending_2_1",null); 
	}
	void Sue_Ending_2_6()
	{
		Listener("Sue_Ending_2_6",null); 
	}
	/// <summary>
	/// Spawns the first instance from the "DemianSueBase" prefab under the map container and ties
	/// its navigator to this object's csTileController. It then places the instance at
	/// mSueEnding_1_Start_Pos facing down and walks it to (3,5) with "Sue_Ending_1_1" as the
	/// follow-up, but only for the two known mState values.
	/// </summary>
	void CreateSue()
	{
		csPlayGameController playObject = mPlayObject.GetComponent<csPlayGameController>();
		
		mSueObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSueBase");
		
		mSueObj.transform.parent = playObject.mMapContainer.transform;
		
		csCharacterNav nav = mSueObj.GetComponent<csCharacterNav>();
		
		nav.mTileController = gameObject.GetComponent<csTileController>();
		nav.mStartPosition = mSueEnding_1_Start_Pos;
		
		mSueObj.transform.position = mSueEnding_1_Start_Pos.transform.position;
		
		// This controller is disabled before being handed to nav.mPlayerController below.
		// CreateRealSue skips this step, so its instance keeps the controller enabled.
		mSueObj.GetComponentInChildren<csCharacterController>().enabled = false;
		
		nav.SetCharAnimState("DOWN_idle");
		nav.mPlayerController = mSueObj.GetComponentInChildren<csCharacterController>();
		
		
		
		if(mState == "Sue_Ending_1" || mState == "Sue_Ending_2")
		{
			nav.MoveAndShowDirection(new Vector2(3,5),"DOWN",this,"Sue_Ending_1_1");
		}
	}
	//2
	void CreateRealSue()
	{
		// Repeats CreateSue's setup for a second instance at mRealSueEnding_1_Start_Pos. It plays
		// a sound and walks the instance to (4,5) facing left only when mState is "Sue_Ending_2",
		// which is the only way "Sue_Ending_2_4" is reached.
		csPlayGameController playObject = mPlayObject.GetComponent<csPlayGameController>();
		
		mRealSueObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSueBase");
		
		mRealSueObj.transform.parent = playObject.mMapContainer.transform;
		
		csCharacterNav nav = mRealSueObj.GetComponent<csCharacterNav>();
		
		nav.mTileController = gameObject.GetComponent<csTileController>();
		nav.mStartPosition = mRealSueEnding_1_Start_Pos;
		
		mRealSueObj.transform.position = mRealSueEnding_1_Start_Pos.transform.position;
		
		nav.mPlayerController = mRealSueObj.GetComponentInChildren<csCharacterController>();
		
		nav.SetCharAnimState("DOWN_idle");
		
		
		
		//+ Ending 2
		if(mState == "Sue_Ending_2")
		{
			csBGMManager.PlayEffect("sound_5_13_fade_in_fade_out");
			nav.MoveAndShowDirection(new Vector2(4,5),"LEFT",this,"Sue_Ending_2_4");
		}
	}
}
