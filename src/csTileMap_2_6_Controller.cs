/*
 * Sets up one tile map per mCharType on load and handles its tags. For Demian, Map_3_Pyramid_State
 * hides mBatManObj and mCharSpeedObj and shows every mShowObj entry. The chain flag opens the
 * chain box, the 3rd-floor key flag shows the open box, and Map_2_3_FollowMonster spawns the
 * following rat. For Priscilla it stops the speed event's updates. Without the watch flag it also
 * locks the keypad and shows a popup whose CharPrDie tag leads to
 * csEvent_2_6_CharMoveSpeed.CharDie.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csTileMap_2_6_Controller : csEventTileMapBase {
	public GameObject mOpenBoxObj;
	public GameObject mChainBoxClose;
	public GameObject mChainBoxOpen;
    public GameObject mCharSpeedObj;
    public GameObject mBatManObj;

	public List<GameObject> mShowObj = new List<GameObject>();
	
	private GameObject mRatMonsterObject;
	
	public override void CustomStart() {
		if(mCharType == "Demian") {
			csBGMManager.PlayBGM("BGM_floor2_vanturus_horror_game_menu");
			
			string vGet3FloorKey = mInfoController.GetStringData("Get_item_2_6_3floor_key");
			string vMapFollow = mInfoController.GetStringData("Map_2_3_FollowMonster");
			string vChain = mInfoController.GetStringData("Get_item_2_6_chain");
			string vState = mInfoController.GetStringData("Map_3_Pyramid_State");

			if(vState == "Y") {
				mBatManObj.SetActive(false);
				mCharSpeedObj.SetActive(false);

				for(int i = 0 ; i < mShowObj.Count ; i++) {
					mShowObj[i].SetActive(true);
				}
			}
			
			if(vChain == "Y") {
				mChainBoxClose.SetActive(false);
				mChainBoxOpen.SetActive(true);
			}
			
			if(vMapFollow == "Y") {
				CreateMonsterRat();
			}
			
			if(vGet3FloorKey == "Y") {
				mOpenBoxObj.SetActive(true);
			}
		} else if(mCharType == "Priscilla") {
            csBGMManager.PlayBGM("BGM_floor_2");

            string vState = mInfoController.GetStringData("Get_item_2_10_watch");

            // mIsUpdate is cleared for Priscilla whether or not the watch flag is set.
            mCharSpeedObj.GetComponent<csEvent_2_6_CharMoveSpeed>().mIsUpdate = false;

            if(vState != "Y") {
                // Input is disabled and the keypad hidden before the popup, whose CharPrDie tag
                // comes back to Listener.
                mPlayController.SettingEnableKeyPad(false);
                mPlayController.HideKeyPad();
                mPlayController.ShowMessagePopup(LO.String("text_2_6_12"), this, "CharPrDie");
            }
        }
	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null) {
		base.Listener(_tag, _info);

		// The Sound tag does nothing until Get_item_2_6_3floor_key is set.
		if(_tag == "Sound") {
			string vGet3FloorKey = mInfoController.GetStringData("Get_item_2_6_3floor_key");

			if(vGet3FloorKey == "Y") {
				string vState = mInfoController.GetStringData("Map_2_6_Sound");

                // Slam and shake play once, the first time the tile is passed after the 3rd-floor
                // key is taken; Map_2_6_Sound records that.
                if(vState != "Y") {
                    csBGMManager.PlayEffect("sound_3_103_door_slam");
                    mPlayController.ShakeScreen(false);
                    mInfoController.SetStringData("Map_2_6_Sound", "Y");
                }
			}
		} else if(_tag == "RemoveDoneListener") {
			// Turns saving back on after CreateMonsterRat turned it off, and stops the rat's
			// walking sound.
			mPlayController.mSaveState = true;

			csBGMManager.StopEffect("sound_2_10_rat_monster_walk");
		} else if(_tag == "CharPrDie") {
            mPlayController.HideKeyPad();
            mCharSpeedObj.GetComponent<csEvent_2_6_CharMoveSpeed>().CharDie();
		}
	}
	
	/// <summary>
	/// Spawns the rat at the player's start tile unless Map_3_Pyramid_State is Y, the character is
	/// not Demian, or a rat already exists for this controller.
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
