/*
 * Restores the second map of the floor from saved flags and runs its one-shot story events for
 * both characters. CustomStart sets the statue animation, the vase, the door tiles and the
 * tile-10_1 lock state, and schedules the chasing monster by name after one second. Listener
 * handles tile-event tags; most of them run only once per save because each sets its own "Y" flag
 * after firing. Priscilla's two tile events are ordered through Pr_Map_1_2_TileEvent_1_State. The
 * death and RemoveDoneListener tags follow the same chain as the spawn methods: spawning clears
 * mSaveState, and RemoveDoneListener restores it.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_2_Controller : csEventTileMapBase
{
	public csItemHaveEvent mTile_3_5_Event;
	public csItemHaveEvent mTile_10_1_Event;

	public Animator mStatueAnim;

	public GameObject mVaseObj;

	private GameObject mFireMonsterObject;
	private GameObject mDollMonsterObj;


	public override void CustomStart()
	{
		if ( mCharType == "Demian" )
		{
			string check_get_vase = mInfoController.GetStringData("Get_item_1_2_empty_vase");
			string check_get_sword = mInfoController.GetStringData("Get_item_1_2_rusty_sword");
			string check_use_2floor_key = mInfoController.GetStringData("Use_item_1_5_2floor_key");
			string check_create_monster = mInfoController.GetStringData("Create_Monster_FireMonster");
			
			csBGMManager.PlayBGM("BGS_floor1_staticpony1_dmmmmdmddmmm");
			
			if ( check_create_monster == "Y" )
			{
				// Invoke resolves the method by name string after a one-second delay, so the
				// method name must stay as written.
				Invoke("CreateMonsterFireDoll", 1.0f);
			}
			if ( check_get_vase == "Y" )
			{
				mVaseObj.SetActive(false);
			}
			if ( check_get_sword == "Y" )
			{
				// The Empty trigger shows the statue without its sword once the sword has been
				// taken.
				mStatueAnim.SetTrigger("Empty");
			}
			if ( check_use_2floor_key == "Y" )
			{
				mTile_3_5_Event.mEventType = "DOOR";
			}
		}
		else if ( mCharType == "Priscilla" )
		{
			csBGMManager.PlayBGM("BGM_floor_1");
			string check_get_dollhead_arm = mInfoController.GetStringData("Get_item_1_2_dollhead_arm");
			
			// For Priscilla the check is inverted: the statue is Empty until the dollhead arm has
			// been picked up, and Default after that.
			if ( check_get_dollhead_arm != "Y" )
			{
				mStatueAnim.SetTrigger("Empty");
			}
			else
			{
				mStatueAnim.SetTrigger("Default");
			}

			string check_r7_pr_tile_event_2 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
			// Once this later event has fired, both the 3_5 door and the 10_1 unlock apply
			// whatever the stop flag says. Only the doll spawn depends on the stop flag.
			if ( check_r7_pr_tile_event_2 == "Y" )
			{
				string check_Map_1_Doll_Monster_Stop = mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
				if ( check_Map_1_Doll_Monster_Stop != "Y" )
				{
					Invoke("CreateMonsterDoll", 1.0f);
				}	

				mTile_3_5_Event.mEventType = "DOOR";
				mTile_10_1_Event.mEventState = "UNLOCK";
			}

			string check_get_ugly_arm = mInfoController.GetStringData("Get_item_1_5_ugly_arm");
			// No flag records that this sound played, so it repeats on every load while the ugly
			// arm is held and the white rose is not.
			if ( check_get_ugly_arm == "Y" )
			{
				string check_get_white_rose = mInfoController.GetStringData("Get_item_1_6_white_rose");
				if ( check_get_white_rose != "Y" )
				{
					csBGMManager.PlayEffect("sound_1_17_hurt_man");
				}
			}
		}
	}
	
	public override void Listener(string _tag="", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);

		// Each branch checks mCharType itself, because the same tags can arrive while either
		// character is playing.
		if( _tag == "Map_1_2_Anim_1" )
		{
			if ( mCharType == "Demian" )
			{
				string check_green_vase = mInfoController.GetStringData("Get_item_1_1_holywater_vase");
				if ( check_green_vase == "Y" )
				{
					string check_Map_1_2_TileAni = mInfoController.GetStringData("Map_1_2_TileAni");
					// The Map_1_2_TileAni flag makes the slam, shake and popup play only once per
					// save, and only after the holy water vase has been collected.
					if ( check_Map_1_2_TileAni != "Y" )
					{
						csBGMManager.PlayEffect("sound_3_103_door_slam");
						mPlayController.ShakeScreen(false);
						mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_q2"), "ui_gameplay_demian1_upset", this);
						mInfoController.SetStringData("Map_1_2_TileAni", "Y");
					}
				}
			}
		}
		else if ( _tag == "Pr_TileEvent_1" )
		{
			if ( mCharType == "Priscilla" )
			{
				string check_tile_event_1_state = mInfoController.GetStringData("Pr_Map_1_2_TileEvent_1_State");
				if ( check_tile_event_1_state != "Y" )
				{
					string check_get_ugly_arm = mInfoController.GetStringData("Get_item_1_5_ugly_arm");
					if ( check_get_ugly_arm == "Y" )
					{
						// Turns the character to face left before the popup opens.
						mCharController.gameObject.GetComponent<csCharacterNav>().SetCharAnimState("LEFT_idle");
						mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c2"), "ui_gameplay_priscilla2_basic", this);
						// This state is the precondition of Pr_TileEvent_2, so the tiles must fire
						// in this order. Stepping on tile 2 first does nothing, and it can still
						// fire later.
						mInfoController.SetStringData("Pr_Map_1_2_TileEvent_1_State", "Y");	
					}
				}
			}
		}
		else if ( _tag == "Pr_TileEvent_2" )
		{
			if ( mCharType == "Priscilla" )
			{
				string check_tile_event_1_state = mInfoController.GetStringData("Pr_Map_1_2_TileEvent_1_State");
				if ( check_tile_event_1_state == "Y" )
				{	
					string check_tile_event_2_state = mInfoController.GetStringData("Pr_Map_1_2_TileEvent_2_State");
					if ( check_tile_event_2_state != "Y" )
					{
						// Both lines go into one conversation popup and are shown in list order.
						List<ConversationData> conversationDatas = new List<ConversationData>();
						conversationDatas.Add(ConversationData.CreateData(LO.String("text_1_2_16"), "ui_gameplay_priscilla2_basic"));
						conversationDatas.Add(ConversationData.CreateData(LO.SysString("sys_event_c1"), "ui_gameplay_priscilla2_basic"));
						mPlayController.ShowCharacterUserMessagePopup(conversationDatas, this);
						mInfoController.SetStringData("Pr_Map_1_2_TileEvent_2_State", "Y");	
					}
				}
			}
		}
		else if ( _tag == "CharacterDie" )
		{
			// The death is delayed until the CharacterDie_1 tag returns after this message.
			mPlayController.ShowCenterMessageSingle(LO.String("text_1_7_3"), this, "CharacterDie_1");
		}
		else if ( _tag == "CharacterDie_1" )
		{
			mCharController.CharacterDie();
		}
		else if ( _tag == "RemoveDoneListener" )
		{
			// Re-enables saving and stops the footstep loop that both spawn methods start.
			mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
		}
	}

	private void CreateMonsterFireDoll()
	{
		string check_Map_3_Pyramid_State = mInfoController.GetStringData("Map_3_Pyramid_State");
		// Once the pyramid state is set, no fire monster spawns here, even if
		// Create_Monster_FireMonster is still "Y".
		if ( check_Map_3_Pyramid_State != "Y" )
		{
			if ( mCharType != "Demian" )
				return;

			// Stops a second spawn if the delayed call runs again while the first monster still
			// exists.
			if ( mFireMonsterObject != null )
				return;

			GameObject playerObj = mPlayController.mPlayerObject;
			GameObject startObj = mCharController.mPlayerStartTile;

			mFireMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
			mFireMonsterObject.transform.parent = mPlayController.mMapContainer.transform;

			csMonsterNav monsterNav = mFireMonsterObject.GetComponent<csMonsterNav>();
			monsterNav.enabled = true;
			monsterNav.mTileController = gameObject.GetComponent<csTileController>();
			monsterNav.mStartPosition = startObj;
			// The monster starts on the player's start tile, which is read from mCharController.
			mFireMonsterObject.transform.position = monsterNav.mStartPosition.transform.position;
			
			csMonsterDirection monsterDirection = mFireMonsterObject.GetComponent<csMonsterDirection>();
			monsterDirection.enabled = true;
			monsterDirection.mPlayerObject = playerObj;
			// Setting this flag makes later CustomStart calls on these maps schedule the monster
			// again.
			mInfoController.SetStringData("Create_Monster_FireMonster", "Y");

			csBGMManager.PlayBGM("BGM_monster");
			csBGMManager.PlayEffect("sound_1_16_footstep");

			// Saving stays off until the RemoveDoneListener branch sets it back.
			mPlayController.mSaveState = false;
		}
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
		monsterNav.enabled = true;
		monsterNav.mTileController = gameObject.GetComponent<csTileController>();
		monsterNav.mStartPosition = startObj;
		mDollMonsterObj.transform.position = monsterNav.mStartPosition.transform.position;
		
		csMonsterDirection monsterDirection = mDollMonsterObj.GetComponent<csMonsterDirection>();
		monsterDirection.enabled = true;
		monsterDirection.mPlayerObject = playerObj;
		// Only this Priscilla monster gets mSpecailDie and this controller as mListener. It
		// records no creation flag; its return depends on Map_1_7_Pr_Tile_Event_2 and
		// Map_1_Doll_Monster_Stop.
		monsterDirection.mSpecailDie = true;
		monsterDirection.mListener = this;

		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		
		mPlayController.mSaveState = false;
	}
}
