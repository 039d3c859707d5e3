/*
 * Rebuilds one map's scene from saved "Y" flags when it starts. There is a separate branch for the
 * Demian character and one for the Priscilla character, and either can trigger a chasing doll
 * monster. CustomStart reads flags from mInfoController, toggles scene objects and tile events,
 * and schedules a monster spawn by name with Invoke. Each spawn method builds the monster from a
 * prefab, places it on the player's start tile, starts the monster music and footstep loop, and
 * clears mPlayController.mSaveState. Listener handles the tags that come back from popups, turning
 * the death message into the character's death.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_1_Controller : csEventTileMapBase
{
	public GameObject mShowPlantsObj;
	public GameObject mHideWardrobeObj;
	public GameObject mSmallPlantsObj;
	public GameObject mDefaultPlantsObj;

	public csItemHaveEvent mTile_3_3_Event;

	private GameObject mFireMonsterObject;
	private GameObject mDollMonsterObj;

	
	
	public override void CustomStart()
	{
		// Any flag value other than "Y", including an unset one, counts as not done, so each check
		// below acts only after its event has been recorded.
		if ( mCharType == "Demian" )
		{
			string check_use_torchlight = mInfoController.GetStringData("Use_item_1_3_torchlight");
			string check_use_rusty_sword = mInfoController.GetStringData("Use_item_1_2_rusty_sword");
			string check_create_monster = mInfoController.GetStringData("Create_Monster_FireMonster");
			string check_use_b1_key = mInfoController.GetStringData("Use_item_5_2_B1_key");
			
			csBGMManager.PlayBGM("BGS_floor1_staticpony1_dmmmmdmddmmm");
			if ( check_use_b1_key == "Y" )
			{
				mTile_3_3_Event.mEventType = "DOOR";	
			}
			if ( check_create_monster == "Y" )
			{
				// Invoke finds the method by its name string, so renaming CreateMonsterFireDoll
				// silently stops this respawn. The one-second delay means it runs after the rest
				// of CustomStart.
				Invoke("CreateMonsterFireDoll", 1.0f);
			}
			if ( check_use_rusty_sword == "Y" )
			{
				mHideWardrobeObj.SetActive(false);
			}
			if ( check_use_torchlight == "Y" )
			{
				mShowPlantsObj.SetActive(true);
			}
		}
		else if ( mCharType == "Priscilla" )
		{
			csBGMManager.PlayBGM("BGM_floor_1");
			string item_flower_seed = mInfoController.GetStringData("Use_item_1_4_flower_seed");
			// If the seed has not been used, the default plants are swapped for the small ones. If
			// it has, the scene keeps its default setup.
			if ( item_flower_seed != "Y" )
			{
				mDefaultPlantsObj.SetActive(false);
				mSmallPlantsObj.SetActive(true);
			}

			string check_r7_pr_tile_event_2 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
			// The doll chase resumes only after that later map event has fired, and only while the
			// stop flag is still unset.
			if ( check_r7_pr_tile_event_2 == "Y" )
			{
				string check_Map_1_Doll_Monster_Stop = mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
				if ( check_Map_1_Doll_Monster_Stop != "Y" )
				{
					Invoke("CreateMonsterDoll", 1.0f);
				}	
			}
		}
	}
	
	public override void Listener(string _tag="", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);

		if ( _tag == "CharacterDie" )
		{
			// The third argument names the follow-up tag, so the death itself happens in the
			// CharacterDie_1 branch after this message.
			mPlayController.ShowCenterMessageSingle(LO.String("text_1_7_3"), this, "CharacterDie_1");
		}
		else if ( _tag == "CharacterDie_1" )
		{
			mCharController.CharacterDie();
		}
		else if ( _tag == "RemoveDoneListener" )
		{
			// Turns saving back on and stops the footstep loop started at spawn.
			mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
		}
	}

	private void CreateMonsterFireDoll()
	{
		string check_change_time = mInfoController.GetStringData("Map_3_Pyramid_State");
		if ( check_change_time != "Y" )
		{
			// The character type is checked again because the call arrives a second later by name.
			// The null field check stops a repeated Invoke from spawning a second monster.
			if ( mCharType != "Demian" )
				return;

			if ( mFireMonsterObject != null )
				return;

			GameObject playerObj = mPlayController.mPlayerObject;
			// The monster appears on the player's start tile, not next to the player.
			GameObject startObj = mCharController.mPlayerStartTile;

			mFireMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
			mFireMonsterObject.transform.parent = mPlayController.mMapContainer.transform;

			csMonsterNav monsterNav = mFireMonsterObject.GetComponent<csMonsterNav>();
			monsterNav.enabled = true;
			monsterNav.mTileController = gameObject.GetComponent<csTileController>();
			monsterNav.mStartPosition = startObj;
			mFireMonsterObject.transform.position = monsterNav.mStartPosition.transform.position;
			
			csMonsterDirection monsterDirection = mFireMonsterObject.GetComponent<csMonsterDirection>();
			monsterDirection.enabled = true;
			monsterDirection.mPlayerObject = playerObj;
			// Recording the spawn makes CustomStart on this map and on map 1_2 schedule the
			// monster again on later loads.
			mInfoController.SetStringData("Create_Monster_FireMonster", "Y");

			csBGMManager.PlayBGM("BGM_monster");
			csBGMManager.PlayEffect("sound_1_16_footstep");

			// Saving stays off until the RemoveDoneListener branch turns it back on.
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
		// Unlike the Demian monster, this one gets mSpecailDie and this controller as mListener,
		// and it records no creation flag. Its return depends only on the Map_1_7_Pr_Tile_Event_2
		// and stop flags.
		monsterDirection.mSpecailDie = true;
		monsterDirection.mListener = this;

		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		
		mPlayController.mSaveState = false;
	}
}
