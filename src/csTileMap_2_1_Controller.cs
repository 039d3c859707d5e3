/*
 * Sets up one floor-2 map scene for two characters from saved flags and runs its scripted
 * sequences through Listener tags. For Demian it restores recorder, picture and ivy states, may
 * start the rat intro, and spawns a rat monster 2s later when the follow-monster flag is set. For
 * Priscilla it restores door and lock states, shows a red overlay with a whisper loop, and spawns
 * the dad monster. The rat intro is a chain of popup, fade and animation callbacks, with mRatState
 * telling the first "Rat_Move_1_End" apart from the second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class csTileMap_2_1_Controller :  csEventTileMapBase
{
	public GameObject mKnifePictureObj;
	public GameObject mDefaultRecodeObj;
	public GameObject mUseItemRecodeObj;
	public GameObject mOpenRecodeObj;
	public GameObject mIvyObj;
	public GameObject mHideIvyObj;
	public csTileInfo mTile_4_8_Info;
	public csItemHaveEvent mTile_5_29_Event;
	public csItemHaveEvent mTile_3_20_Event;
	public csItemHaveEvent mTile_3_4_Event;
	public GameObject mRedBgObj;
	public GameObject mRatAnimObj;
	public GameObject mRatMoveAnimObj;

	private GameObject mRatMonsterObject;
	private GameObject mDadObj;

	/// <summary>
	/// Empty until the first "Rat_Move_1_End", then "Move_1"; it is never reset here, so every
	/// later end takes the second branch.
	/// </summary>
	private string mRatState = string.Empty;

	public override void CustomStart ()
	{
		if(mCharType == "Demian")
		{
			csBGMManager.PlayBGM("BGM_floor2_vanturus_horror_game_menu");
			mPlayController.DisableBlackCoverUnderUI();
			
			string aData = mInfoController.GetStringData("Use_item_2_1_magic_marble");
			string aUseArtKnife = mInfoController.GetStringData("Use_item_2_4_art_knife");
			string aDownDollAnim2 = mInfoController.GetStringData("Map_2_2_Donw_Doll_Anim_2");
			string aUse3FloorKey = mInfoController.GetStringData("Use_item_2_6_3floor_key");
			string aDemianStart = mInfoController.GetStringData("Demian_Map_2_1_Start");
			// For Demian this door tile is always in its door state.
			mTile_3_4_Event.mEventState = "DOOR";

			// The start flag is saved only in the popup's callback branch, so if that callback
			// never runs the popup shows again next visit.
			if (aDemianStart != "Y")
			{
				mPlayController.HideKeyPad();
				mPlayController.ShowCharacterMessagePopup(LO.String("text_2_1_1"),"ui_gameplay_demian1_basic",this,"Demian_Map_2_1_Start");
			}			

			if(aUse3FloorKey == "Y")
			{
				mTile_5_29_Event.mEventType = "DOOR";
			}
			string aFollowMonster = mInfoController.GetStringData("Map_2_3_FollowMonster");
			if(aFollowMonster == "Y")
			{
				// CreateMonsterRat also skips the spawn once the pyramid flag is "Y".
				Invoke("CreateMonsterRat" , 2f);
			}

			
			if(aData == "Y" )
			{
				mDefaultRecodeObj.SetActive(false);
				mUseItemRecodeObj.SetActive(true);
			}
			if(aUseArtKnife == "Y")
			{
				mKnifePictureObj.SetActive(true);

				// The message needs both the knife use and the success flag, and its own flag
				// keeps it to one showing.
				string aAnimType1Success = mInfoController.GetStringData("Map_2_1_Animation_Type_1_Success");
				if(aAnimType1Success == "Y")
				{
					string aAnimType1SuccessMsg = mInfoController.GetStringData("Map_2_1_Animation_Type_1_Success_Msg");
					if(aAnimType1SuccessMsg != "Y")
					{
						mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c2"),"ui_gameplay_demian1_hate",this,"Map_2_1_Animation_Type_1_Success_Msg");
						mInfoController.SetStringData("Map_2_1_Animation_Type_1_Success_Msg" ,"Y");
					}
				}
			}
			// This block runs after the marble block, so its SetActive(false) on the use-item
			// recorder wins when both flags are set.
			if(aDownDollAnim2 == "Y")
			{
				string aShake = mInfoController.GetStringData("Map_2_1_Shake");
				// The sound and shake happen only on the first visit after the doll animation; the
				// object changes below apply every time.
				if(aShake != "Y")
				{
					csBGMManager.PlayEffect("sound_2_08_flowerpot_drop");
					mInfoController.SetStringData("Map_2_1_Shake" ,"Y" );
					mPlayController.ShakeScreen(false);
				}				
				mOpenRecodeObj.SetActive(true);
				mDefaultRecodeObj.SetActive(false);
				mUseItemRecodeObj.SetActive(false);
				mHideIvyObj.SetActive(false);
				mIvyObj.SetActive(true);
				// Tile 4_8 becomes blocked but keeps an event once the ivy is shown.
				mTile_4_8_Info.mEnableMove = false;
				mTile_4_8_Info.mHaveEvent = true;
				
				
			}
		}
		else if(mCharType == "Priscilla")
		{
			csBGMManager.PlayBGM("BGM_floor_2");

			mPlayController.DisableBlackCoverUnderUI(null,"Not");
			
			string aStartAnim = mInfoController.GetStringData("Map_2_7_Start_Anim");

			string aGetMagicStone = mInfoController.GetStringData("Get_item_1_5_magic_stone");
			string aGetRabbitDoll =  mInfoController.GetStringData("Get_item_2_7_rabbit_doll");
			// The red overlay and whisper loop last only while the rabbit doll is held and the
			// sledgehammer is not; the door type is set either way.
			if(aGetRabbitDoll == "Y")
			{
				string aGetSledgehammer = mInfoController.GetStringData("Get_item_3_7_sledgehammer");
				if(aGetSledgehammer != "Y")
				{
					csBGMManager.PlayEffect("sound_0_100_whisper_loop");
					mRedBgObj.SetActive(true);
					string aRabbitDollMsg = mInfoController.GetStringData("Get_Rabbitdoll_OnecMsg");
					if(aRabbitDollMsg != "Y")
					{
						mPlayController.ShowMessagePopup(LO.String("text_2_1_17"),this,"Not");
						mInfoController.SetStringData("Get_Rabbitdoll_OnecMsg" ,"Y");
					}
				}
				mTile_5_29_Event.mEventType = "DOOR";
			}
			if(aGetMagicStone == "Y")
			{
				mTile_3_20_Event.mEventState = "UNLOCK";
			}
			// First time: a popup whose callback "CreatMonsterDad" restores the keypad and spawns
			// after 2s. Later visits spawn after 2s directly, unless the hide flag is set.
			if(aStartAnim == "Y")
			{
				mTile_3_4_Event.mEventState = "DOOR";
				string aOpenMsg = mInfoController.GetStringData("Map_2_2_Open_Msg");
				if(aOpenMsg != "Y")
				{
					mPlayController.ShowMessagePopup(LO.SysString("sys_event_open2"),this,"CreatMonsterDad");
					mInfoController.SetStringData("Map_2_2_Open_Msg" , "Y");
				}
				else
				{
					string aHideCharacter = mInfoController.GetStringData("Map_2_2_Hide_Character");
					if(aHideCharacter != "Y")
					{
						Invoke("CreateMonsterDad",2f);
					}
				}
			}
			else
			{
				// Calling PlayBGM again replaces the floor music started above.
				csBGMManager.PlayBGM("BGM_Mozart_Piano_Concerto_No23_In_A_Major_K488_Adagio");
			}
		}
	}
	
	public override void Listener (string _tag = "" , Dictionary<string,string> _info = null)
	{
		base.Listener(_tag,_info);

		if(_tag == "Map_2_1_Animation_Type_1_Success_Msg")
		{
			csBGMManager.PlayEffect("sound_2_05_heartbeat");
			mPlayController.HideKeyPad();
			mRedBgObj.SetActive(true);
			// The overlay stays for 0.5s, then RedBgOff hides it and gives the keypad back.
			Invoke("RedBgOff",0.5f);
		}
		else if(_tag == "CreatMonsterDad")
		{
			mPlayController.SettingEnableKeyPad(true);
			mPlayController.ShowKeyPad();
			// The Invoke string must match the method name CreateMonsterDad, which is spelled
			// differently from this tag.
			Invoke("CreateMonsterDad" , 2f);
		}
		else if (_tag == "Rat_Move_1_End")
		{
			if (mRatState == string.Empty)
			{
				// The cover's callback "Demian_Map_2_1_Start_1" continues the chain with the story
				// popup.
				mPlayController.EnableBlackCoverUnderUI(this , "Demian_Map_2_1_Start_1");
				mRatState = "Move_1";
			}
			else if (mRatState == "Move_1")
			{
				mPlayController.ShowCharacterMessagePopup(LO.String("text_2_1_4"),"ui_gameplay_demian1_angry",this,"Not");
				// Second end of the rat move: a final message, and the start animation is saved as
				// done.
				mInfoController.SetStringData("Map_2_1_StartAnim","Y");
			}
		}
		else if (_tag == "Demian_Map_2_1_Start_1")
		{
			// 알게된 비밀 화면 띄움
			List<StoryData> sdList = new List<StoryData>();
			// One story page with two message lines, each prefixed by the same speaker string.
			StoryData sd = new StoryData();

			sd.mImageFileName = "ui_play_im4";
			sd.mAtlasFileName = "Atlas_UI_Image_4";
			sd.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage55") + ": " + LO.String("text_2_1_2"));
			sd.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage55") + ": " + LO.String("text_2_1_3"));
			
			sdList.Add(sd);

			mPlayController.ShowStoryPopup(sdList , this , "Demian_Map_2_1_Start_2");
			// This album flag goes to csPlayerSecure rather than mInfoController.
			csPlayerSecure.GetInstance().SetString("Album_Image_1", "Y");
		}
		else if (_tag == "Demian_Map_2_1_Start_2")
		{
			// The callback fires after the cover is removed and starts the second rat move.
			mPlayController.DisableBlackCoverUnderUI(this , "Demian_Map_2_1_Start_3");
		}
		else if (_tag == "Demian_Map_2_1_Start_3")
		{
			// Both animators get Move_2 together so the two rat objects stay in step.
			mRatAnimObj.GetComponent<Animator>().SetTrigger("Move_2");
			mRatMoveAnimObj.GetComponent<Animator>().SetTrigger("Move_2");
		}
		else if (_tag == "Demian_Map_2_1_Start")
		{		
			csBGMManager.PlayEffect("sound_2_03_rat_squeak");

			// Saving here keeps CustomStart from showing the start popup again.
			mInfoController.SetStringData("Demian_Map_2_1_Start","Y");
			mPlayController.HideKeyPad();
			
			// The moving rat object is activated before its trigger is set.
			mRatMoveAnimObj.SetActive(true);
			mRatMoveAnimObj.GetComponent<Animator>().SetTrigger("Move_1");
			mRatAnimObj.GetComponent<Animator>().SetTrigger("Move_1");
		}
		// A separate if, so it is tested for every tag, including ones already handled above.
		if (_tag == "RemoveDoneListener")
		{
			// Re-enables saving turned off by either monster spawn and stops every loop this scene
			// can start.
			mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_2_10_rat_monster_walk");
			csBGMManager.StopEffect("sound_2_11_footsteps");
			csBGMManager.StopEffect("sound_0_100_whisper_loop");
		}
	}
	private void RedBgOff ()
	{
		mRedBgObj.SetActive(false);
		mPlayController.ShowKeyPad();
	}
	private void CreateMonsterRat()
	{
		// The whole spawn is skipped once the pyramid flag is "Y"; after that it spawns only for
		// Demian and only if no rat exists yet.
		string aData = mInfoController.GetStringData("Map_3_Pyramid_State");
		if(aData != "Y")
		{
			if(mCharType != "Demian")
				return;

			// Exit
			if(mRatMonsterObject != null)
				return;

			GameObject aPlayerObj = mPlayController.mPlayerObject;
			GameObject aStartPosObj = mCharController.mPlayerStartTile;
			// Unlike the dad spawn, the rat's nav and direction components are used as they come
			// from the prefab, with no flags set on them.
			mRatMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianRatDollBase");
			mRatMonsterObject.transform.parent = mPlayController.mMapContainer.transform;
			csMonsterNav aMonsterNav = mRatMonsterObject.GetComponent<csMonsterNav>();
			aMonsterNav.mTileController = gameObject.GetComponent<csTileController>();				
			aMonsterNav.mStartPosition = aStartPosObj;
			mRatMonsterObject.transform.position = aMonsterNav.mStartPosition.transform.position;
			csMonsterDirection aMonsterDirection = mRatMonsterObject.GetComponent<csMonsterDirection>();
			aMonsterDirection.mPlayerObject = aPlayerObj;
			csBGMManager.PlayBGM("BGM_monster");
			csBGMManager.PlayEffect("sound_2_10_rat_monster_walk");
			mPlayController.mSaveState = false;
		}
	}
	private void CreateMonsterDad ()
	{
		// Spawns only for Priscilla and only if no dad object exists yet.
		if(mCharType != "Priscilla")
			return;

		// Exit
		if(mDadObj != null)
			return;

		GameObject aPlayerObj = mPlayController.mPlayerObject;
		GameObject aStartPosObj = mCharController.mPlayerStartTile;
		mDadObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianDadBase");
		mDadObj.transform.parent = mPlayController.mMapContainer.transform;
		csMonsterNav aMonsterNav = mDadObj.GetComponent<csMonsterNav>();
		// The nav and direction components are switched on explicitly here, and mIsPlaying and
		// mCharFollowStop are set, which the rat spawn does not do.
		aMonsterNav.enabled = true;
		aMonsterNav.mTileController = gameObject.GetComponent<csTileController>();				
		aMonsterNav.mStartPosition = aStartPosObj;
		mDadObj.transform.position = aMonsterNav.mStartPosition.transform.position;
		csMonsterDirection aMonsterDirection = mDadObj.GetComponent<csMonsterDirection>();
		aMonsterDirection.enabled = true;
		aMonsterDirection.mPlayerObject = aPlayerObj;
		aMonsterDirection.mIsPlaying = true;
		aMonsterNav.mCharFollowStop = false;
		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_2_11_footsteps");
		// Saving stays off until "RemoveDoneListener" turns it back on.
		mPlayController.mSaveState = false;
	}
}
