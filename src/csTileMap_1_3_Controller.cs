/*
 * Sets up the third map of the floor, which has the Demian lamp-shop prompt, Priscilla's intro
 * conversation and two scripted death sequences. CustomStart applies the saved flags to doors,
 * tiles and the small doll, and starts either a one-shot event or a delayed doll spawn. Listener
 * is a state machine of tags: each popup, move or message names the next tag, which Listener then
 * handles. The FollowMonster chain walks the player, spawns a scripted fire monster, moves it and
 * ends in CharDie. The CharDieAnim chain ends Priscilla's white-rose visit unless the later doll
 * event has already happened.
 */
using System.Collections.Generic;

using UnityEngine;

public class csTileMap_1_3_Controller : csEventTileMapBase
{
	public GameObject mRedBgObj;

	public csItemHaveEvent mTile_3_5_Event;
	public csItemHaveEvent mTile_6_0_Event;

	public List<csItemHaveEvent> mDownDoor_Event = new List<csItemHaveEvent>();

	public GameObject mMonsterStartTile;
	public GameObject mDe_MonsterStartTile;

	public GameObject mMonsterMoveTileObj;

	public GameObject mSmallDollObj;

	private GameObject mFireMonsterObject;
	private GameObject mDollMonsterObj;

	public override void CustomStart()
	{
		if ( mCharType == "Demian" )
		{
			csBGMManager.PlayBGM("BGS_floor1_staticpony1_dmmmmdmddmmm");
			// The black cover is removed here for Demian; Priscilla's intro branch removes it
			// separately.
			mPlayController.DisableBlackCoverUnderUI();

			string check_use_room4_key = mInfoController.GetStringData("Use_item_1_1_room4_key");
			if ( check_use_room4_key == "Y" )
			{
				mTile_3_5_Event.mEventType = "DOOR";
			}

			string check_lamp = csPlayerSecure.GetInstance().GetString("CURRENT_LAMP_TYPE");
			// The lamp type comes from csPlayerSecure, not mInfoController, and an empty value is
			// treated the same as TYPE_0.
			if( check_lamp == string.Empty || check_lamp == "TYPE_0" )
			{
				// This one-shot flag is also stored in csPlayerSecure, so it follows that store
				// rather than the per-save flags used elsewhere.
				string check_first_event = csPlayerSecure.GetInstance().GetString("Demian_Map_1_3_Start_Event");
				if ( check_first_event != "Y" )
				{
					// ShowShopMsg is the follow-up tag, and it opens the two-option action popup
					// handled in Listener.
					mPlayController.ShowCharacterMessagePopup(LO.String("text_1_3_19"), "ui_gameplay_demian1_upset", this, "ShowShopMsg");
					csPlayerSecure.GetInstance().SetString("Demian_Map_1_3_Start_Event", "Y");
				}
			}
		}
		else if ( mCharType == "Priscilla" )
		{
			csBGMManager.PlayBGM("BGM_floor_1");

			// For Priscilla the 3_5 tile is a door from the start, with no key needed.
			mTile_3_5_Event.mEventType = "DOOR";

			string check_get_magic_stone = mInfoController.GetStringData("Get_item_1_5_magic_stone");
			string check_get_white_rose = mInfoController.GetStringData("Get_item_1_6_white_rose");
			if ( check_get_white_rose == "Y" )
			{
				string check_r7_pr_tile_event_2 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
				// If the later doll event has not yet happened, holding the white rose here starts
				// the scripted death chain CharDieAnim_1 to CharDieAnim_3. Otherwise the chasing
				// doll may spawn after one second.
				if ( check_r7_pr_tile_event_2 != "Y" )
				{
					mSmallDollObj.SetActive(true);

					mPlayController.HideKeyPad();

					mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_gotit2"), "ui_gameplay_priscilla2_basic", this, "CharDieAnim_1");
				}
				else
				{
					string check_Map_1_Doll_Monster_Stop = mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
					if ( check_Map_1_Doll_Monster_Stop != "Y" )
					{
						Invoke("CreateMonsterDoll", 1.0f);
					}	
				}
			}

			
			// The magic stone unlocks tile 6_0 on every load, but the walk sound plays only once
			// because of its flag.
			if ( check_get_magic_stone == "Y" )
			{
				mTile_6_0_Event.mEventState = "UNLOCK";

				string check_first_event = mInfoController.GetStringData("Map_1_3_Pr_Page_11_Event");
				if ( check_first_event != "Y" )
				{
					csBGMManager.PlayEffect("sound_1_41_walk");
					mInfoController.SetStringData("Map_1_3_Pr_Page_11_Event", "Y");
				}
			}

			//check ani movie events
			string check_priscilla_start_anim = mInfoController.GetStringData("Map_1_3_Priscilla_Start_Anim");
			// The intro plays once per save. The player is activated and forced to idle facing up
			// before the five-line conversation.
			if ( check_priscilla_start_anim != "Y" )
			{
				csBGMManager.PlayEffect("sound_7_09_qubodup_slow_down_magic");
				mPlayController.mPlayerObject.SetActive(true);
				mPlayController.mPlayerObject.GetComponentInChildren<csCharacterController>().SetCharAnimStateCompulsionDirection("idle", "UP");

				mPlayController.DisableBlackCoverUnderUI();

				List<ConversationData> conversationDatas = new List<ConversationData>();
				conversationDatas.Add(ConversationData.CreateData(LO.SysString("sys_event_c1"), "ui_gameplay_priscilla2_basic"));
				conversationDatas.Add(ConversationData.CreateData(LO.String("text_1_3_15"), "ui_gameplay_priscilla2_basic"));
				conversationDatas.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"), "ui_gameplay_priscilla2_sigh"));
				conversationDatas.Add(ConversationData.CreateData(LO.String("text_1_3_16"), "ui_gameplay_priscilla2_basic"));
				conversationDatas.Add(ConversationData.CreateData(LO.String("text_1_3_17"), "ui_gameplay_priscilla2_spooky"));
				mPlayController.ShowCharacterUserMessagePopup(conversationDatas, this);
				mInfoController.SetStringData("Map_1_3_Priscilla_Start_Anim", "Y");
			}
		}
	}
	
	public override void Listener(string _tag="", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);

		// The chain starts only when the pyramid state is unset, the magic lens is not held, and
		// the fire monster was created earlier. The player walks to (5,9) facing down, and
		// arriving sends FollowMonster_1.
		if ( _tag == "FollowMonster" )
		{
			string check_change_time = mInfoController.GetStringData("Map_3_Pyramid_State");
			if ( check_change_time != "Y" )
			{
				string check_get_magic_lens = mInfoController.GetStringData("Get_item_0_0_magiclens");
				if ( check_get_magic_lens != "Y" )
				{
					string check_create_monster = mInfoController.GetStringData("Create_Monster_FireMonster");
					if ( check_create_monster == "Y" )
					{
						// This must be set before CreateMonsterFireDoll runs, because that method
						// places the monster on mMonsterStartTile.
						mMonsterStartTile = mDe_MonsterStartTile;
						mPlayController.HideKeyPad();
						csCharacterNav chara_nav = mCharController.gameObject.GetComponent<csCharacterNav>();
						chara_nav.MoveAndShowDirection(new Vector2(5,9), "DOWN", this, "FollowMonster_1");
					}
				}
			}
		} 
		else if ( _tag == "FollowMonster_1" )
		{
			csBGMManager.PlayEffect("sound_0_19_door_lock_already");
			mPlayController.ShowCharacterMessagePopup(LO.String("text_1_3_12"), "ui_gameplay_demian1_upset", this, "FollowMonster_2");
		}
		else if ( _tag == "FollowMonster_2" )
		{
			mPlayController.HideKeyPad();
			// CreateMonsterFireDoll calls Listener with FollowMonster_3 itself, so the chain
			// continues without waiting for a popup.
			CreateMonsterFireDoll();
		}
		else if ( _tag == "FollowMonster_3" )
		{
			// Walks the monster to (4,9) facing right; its arrival sends FollowMonster_4.
			mFireMonsterObject.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(4,9), "RIGHT", this, "FollowMonster_4");
		}
		else if ( _tag == "FollowMonster_4" )
		{
			csBGMManager.PlayEffect("sound_2_16_laugh");
			mPlayController.ShowCenterMessageSingle(LO.String("text_1_3_13"), this, "FollowMonster_5");
		}
		else if ( _tag == "FollowMonster_5" )
		{
			mPlayController.HideKeyPad();
			mPlayController.ShowCenterMessageSingle(LO.String("text_1_3_14"), this, "CharDie");
		}
		else if ( _tag == "CharDie" )
		{
			// The red background is shown before the death call.
			mRedBgObj.SetActive(true);
			mCharController.CharacterDie();
		}
		else if ( _tag == "Map_1_3_Pr_Page_11_Event_1" )
		{
			// The seal sound plays once per save, and only after the magic stone has been
			// collected.
			string check_get_magic_stone = mInfoController.GetStringData("Get_item_1_5_magic_stone");
			if ( check_get_magic_stone == "Y" )
			{
				string check_first_event = mInfoController.GetStringData("Map_1_3_Pr_Page_11_Event_1");
				if ( check_first_event != "Y" )
				{
					csBGMManager.PlayEffect("sound_1_42_seal");
					mInfoController.SetStringData("Map_1_3_Pr_Page_11_Event_1", "Y");
				}
			}
		}
		else if ( _tag == "CharDieAnim_1" )
		{
			mPlayController.ShowCenterMessageSingle(LO.String("text_1_3_13"), this, "CharDieAnim_2");
		}
		else if ( _tag == "CharDieAnim_2" )
		{
			mPlayController.ShowCenterMessageSingle(LO.String("text_1_3_18"), this, "CharDieAnim_3");
		}
		else if ( _tag == "CharDieAnim_3" )
		{
			csBGMManager.PlayEffect("sound_1_43_doll_walk");
			mCharController.CharacterDie();
		}
		else if ( _tag == "CharacterDie" )
		{
			mPlayController.ShowCenterMessageSingle(LO.String("text_1_7_3"), this, "CharacterDie_1");
		}
		else if ( _tag == "CharacterDie_1" )
		{
			mCharController.CharacterDie();
		}
		else if ( _tag == "RemoveDoneListener" )
		{
			mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
		}
		else if( _tag == "ShowShopMsg" )
		{
			List<string> items = new List<string>();
			items.Add(LO.SysString("sys_event_shop1"));
			items.Add(LO.SysString("sys_event_shop2"));
			mPlayController.ShowActionPopup( items, this, "CheckMsg" );
		}
		else if( _tag == "CheckMsg" )
		{
			// _info must be non-null and contain a RESULT key, or the indexer throws. Only "0"
			// opens the lamp store; any other result does nothing more.
			string result = _info["RESULT"];
			if( result == "0" )
			{
				mPlayController.ShowCashStorePopupController(csCashStorePopupController.CashPopupType.CashPopupType_Lamp, this);
			}
		}
	}

	/// <summary>
	/// This map drives the monster along a scripted path with csCharacterNav. Monster navigation
	/// and player tracking are switched off, and it starts on mMonsterStartTile rather than the
	/// player's start tile.
	/// </summary>
	private void CreateMonsterFireDoll()
	{
		if ( mCharType != "Demian" )
			return;

		if ( mFireMonsterObject != null )
			return;

		mFireMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
		mFireMonsterObject.transform.parent = mPlayController.mMapContainer.transform;

		csMonsterNav monsterNav = mFireMonsterObject.GetComponent<csMonsterNav>();
		monsterNav.enabled = false;

		csMonsterDirection monsterDirection = mFireMonsterObject.GetComponent<csMonsterDirection>();
		monsterDirection.enabled = false;

		csCharacterNav charNav = mFireMonsterObject.GetComponent<csCharacterNav>();
		charNav.enabled = true;
		charNav.mTileController = gameObject.GetComponent<csTileController>();
		charNav.mStartPosition = mMonsterStartTile;
		mFireMonsterObject.transform.position = mMonsterStartTile.transform.position;

		charNav.SetCharAnimState("DOWN_idle");

		// The flag is set even though this monster is scripted, so other maps that read it will
		// spawn their chasing monster on later loads.
		mInfoController.SetStringData("Create_Monster_FireMonster", "Y");


		// This call runs synchronously, so the monster starts walking before the music and
		// footstep loop change below.
		Listener("FollowMonster_3");

		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");

		// Saving stays off until the RemoveDoneListener branch turns it back on.
		mPlayController.mSaveState = false;
	}
	
	private void CreateMonsterDoll()
	{
		if ( mCharType != "Priscilla" )
			return;
		
		if ( mDollMonsterObj != null )
			return;
		
		GameObject playerObj = mPlayController.mPlayerObject;
		GameObject startObj = mCharController.mPlayerStartTile;
		
		mDollMonsterObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
		mDollMonsterObj.transform.parent = mPlayController.mMapContainer.transform;
		
		csMonsterNav monsterNav = mDollMonsterObj.GetComponent<csMonsterNav>();
		monsterNav.mTileController = gameObject.GetComponent<csTileController>();
		monsterNav.mStartPosition = startObj;
		mDollMonsterObj.transform.position = monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection monsterDirection = mDollMonsterObj.GetComponent<csMonsterDirection>();
		monsterDirection.mPlayerObject = playerObj;
		// The Priscilla doll gets mSpecailDie and this controller as mListener, and it spawns on
		// the player's start tile.
		monsterDirection.mSpecailDie = true;
		monsterDirection.mListener = this;

		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		
		mPlayController.mSaveState = false;
	}
}
