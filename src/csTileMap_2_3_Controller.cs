/*
 * Restores object and event states for one tile map from saved "Y" flags, with separate rules per
 * mCharType. It can also start the rat chase that the other map controllers read. The
 * FollowMonster tag sets Map_2_3_FollowMonster and spawns the rat at mMonsterStartTile; on later
 * loads CreateMonsterRat spawns it at the player's start tile instead. Spawning clears mSaveState,
 * and RemoveDoneListener restores it while stopping the looping sounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_3_Controller : csEventTileMapBase {
	public GameObject mBrakeFloor;
	public csItemHaveEvent mTile_3_4_Event;
	public GameObject mMonsterStartTile;
	public GameObject mBloodFloorObj;
	public GameObject mBrokenBirdObj;
	public GameObject mBirdObj;
	public csItemHaveEvent mTile_7_9_Event;
	
	private GameObject mRatMonsterObject;
	
	public override void CustomStart() {
		if(mCharType == "Demian") {
			csBGMManager.PlayBGM("BGM_floor2_vanturus_horror_game_menu");

			string vUseApple = mInfoController.GetStringData("Use_item_2_5_red_apple");
			string vUseCatcherKey = mInfoController.GetStringData("Use_item_2_2_catcher_room_key");
			string vMapFollow = mInfoController.GetStringData("Map_2_3_FollowMonster");
			string vState = mInfoController.GetStringData("Map_3_Pyramid_State");

			// Map_3_Pyramid_State swaps the bird for its broken form and shows the blood floor.
			if(vState == "Y") {
				mBirdObj.SetActive(false);
				mBloodFloorObj.SetActive(true);
				mBrokenBirdObj.SetActive(true);
			}

			if(vMapFollow == "Y") {
				CreateMonsterRat();
			}

			// Once the catcher room key is used, tile 3_4's event becomes a door.
			if(vUseCatcherKey == "Y") {
				mTile_3_4_Event.mEventType = "DOOR";
			}

			if(vUseApple == "Y") {
				mBrakeFloor.SetActive(true);
			}
		} else if(mCharType == "Priscilla") {
            string vGlove = mInfoController.GetStringData("Use_item_2_2_glove");
            string vWatch = mInfoController.GetStringData("Get_item_2_10_watch");
            string vGun = mInfoController.GetStringData("Get_item_2_10_shot_sword");
            string vGetBatEye = mInfoController.GetStringData("Get_item_2_6_bat_eye");

            csBGMManager.PlayBGM("BGM_floor_2");

            if(vGlove == "Y") {
				mBirdObj.SetActive(false);
				mBrokenBirdObj.SetActive(true);
			}

            // The blood floor needs both the watch flag and the shot_sword flag.
            if(vWatch == "Y" && vGun == "Y") {
                mBloodFloorObj.SetActive(true);
            }

            // With the bat eye, the scream and repeating shake start only while the sledgehammer
            // flag is unset, and tile 7_9 gets another info key. Without it, tile 7_9 is unlocked
            // and tile 3_4 becomes a door.
            if(vGetBatEye == "Y") {
                string vGetSledgehammer = mInfoController.GetStringData("Get_item_3_7_sledgehammer");

                if(vGetSledgehammer != "Y") {
                    csBGMManager.PlayEffect("sound_2_01_animal_scream");
                    ScreenShake();
                }

                mTile_7_9_Event.mEventCurrentInfo = "sys_event_close3";
            } else {
				mTile_7_9_Event.mEventState = "UNLOCK";
				mTile_3_4_Event.mEventType = "DOOR";
			}
		}
	}

    /// <summary>
    /// Schedules itself again through Invoke by name, so once started the shake repeats every 0.2
    /// seconds.
    /// </summary>
    void ScreenShake() {
        mPlayController.ShakeScreen(true);

        Invoke("ScreenShake", 0.2f);
    }
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null) {
		base.Listener(_tag, _info);

		if(_tag == "FollowMonster") {
			string vGet3FloorKey = mInfoController.GetStringData("Get_item_2_6_3floor_key");

			// Needs the 3rd-floor key flag and runs once, because Map_2_3_FollowMonster is both
			// the guard and is written before spawning.
			if(vGet3FloorKey == "Y") {
				string vMapFollow = mInfoController.GetStringData("Map_2_3_FollowMonster");

				if(vMapFollow != "Y") {
					mInfoController.SetStringData("Map_2_3_FollowMonster", "Y");
					TilePassCreateMonsterRat();
				}
			}
		} else if(_tag == "RemoveDoneListener") {
			mPlayController.mSaveState = true;

			csBGMManager.StopEffect("sound_2_10_rat_monster_walk");
            // Also stops the scream that CustomStart plays for the second character.
            csBGMManager.StopEffect("sound_2_01_animal_scream");
		}
	}
	
	/// <summary>
	/// Spawns at this map's mMonsterStartTile and records Create_Monster_RatMonster; returns early
	/// for non-Demian characters or when a rat already exists.
	/// </summary>
	void TilePassCreateMonsterRat() {
		if(mCharType != "Demian") {
			return;
		}
		
		if(mRatMonsterObject != null) {
			return;
		}

		GameObject vPlayerObject = mPlayController.mPlayerObject;
		
		mRatMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianRatDollBase");
		mRatMonsterObject.transform.parent = mPlayController.mMapContainer.transform;
		
		csMonsterNav vMonsterController = mRatMonsterObject.GetComponent<csMonsterNav>();
		vMonsterController.mTileController = gameObject.GetComponent<csTileController>();
		vMonsterController.mStartPosition = mMonsterStartTile;
		mRatMonsterObject.transform.position = vMonsterController.mStartPosition.transform.position;
		
		csMonsterDirection vMonsterDirectionController = mRatMonsterObject.GetComponent<csMonsterDirection>();
		vMonsterDirectionController.mPlayerObject = vPlayerObject;
		
		mInfoController.SetStringData("Create_Monster_RatMonster", "Y");

		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_2_10_rat_monster_walk");

		mPlayController.mSaveState = false;
	}

	/// <summary>
	/// Load-time spawn at the player's start tile, skipped when Map_3_Pyramid_State is Y; writes no
	/// flag.
	/// </summary>
	void CreateMonsterRat() {
		string vState = mInfoController.GetStringData("Map_3_Pyramid_State");

		if(vState != "Y") {
			if(mCharType != "Demian") {
				return;
			}
			
			if(mRatMonsterObject != null) {
				return;
			}

			GameObject vPlayerObject = mPlayController.mPlayerObject;
			GameObject vStartPostion = mCharController.mPlayerStartTile;
			
			mRatMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianRatDollBase");
			mRatMonsterObject.transform.parent = mPlayController.mMapContainer.transform;
			
			csMonsterNav vMonsterController = mRatMonsterObject.GetComponent<csMonsterNav>();
			vMonsterController.mTileController = gameObject.GetComponent<csTileController>();
			vMonsterController.mStartPosition = vStartPostion;
			mRatMonsterObject.transform.position = vMonsterController.mStartPosition.transform.position;
			
			csMonsterDirection vMonsterDirectionController = mRatMonsterObject.GetComponent<csMonsterDirection>();
			vMonsterDirectionController.mPlayerObject = vPlayerObject;

			csBGMManager.PlayBGM("BGM_monster");
			csBGMManager.PlayEffect("sound_2_10_rat_monster_walk");

			mPlayController.mSaveState = false;
		}
	}
}
