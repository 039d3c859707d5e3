/*
 * Drives the scripted events of one tile map for two character types, read from mCharType. When
 * the map loads, CustomStart rebuilds the doll, tile and monster state from "Y" flags in
 * mInfoController. Listener then advances event chains by tag. Each message, popup or timer is
 * given a tag that matches a later Listener branch, so one step starts the next. The rat and dad
 * spawners allow at most one of each object per controller. Every spawn clears
 * mPlayController.mSaveState, and the RemoveDoneListener branch sets it back.
 */
using UnityEngine;
using Prime31;
using System;
using System.Collections.Generic;

public class csTileMap_2_2_Controller : csEventTileMapBase {
	/// <summary>
	/// Spawn tile for the rat made by TilePassCreateMonsterRat; the Map_2_2_Sec_Monster branch
	/// overwrites it with mMonsterStartTile_Sec.
	/// </summary>
	public GameObject mMonsterStartTile;
	public GameObject mMonsterStartTile_Sec;
	
	public GameObject mPictureCutObj;
	/// <summary>
	/// Both doll lists are indexed 0 and 1 throughout, so each needs at least two entries.
	/// </summary>
	public List<GameObject> mDownDoll = new List<GameObject>();
	public List<GameObject> mUpDollObj = new List<GameObject>();
	
	/// <summary>
	/// The two tiles are always switched together, either blocked with an event (mEnableMove false,
	/// mHaveEvent true) or passable with no event.
	/// </summary>
	public csTileInfo mTile_11_4_Info;
	public csTileInfo mTile_11_8_Info;
	
	/// <summary>
	/// Non-null once a rat is spawned; both rat spawners return early when it is set, so one
	/// controller makes at most one rat.
	/// </summary>
	private GameObject mRatMonsterObject;
	private GameObject mDadObj;
	
	public override void CustomStart() {
		// Restores the doll sequence from the latest stage back. Anim_1 is checked first, then
		// whether the rat was created, then Anim_2. Start_Anim is read only when Anim_1 is unset.
		if (mCharType == "Demian") {
			csBGMManager.PlayBGM("BGM_floor2_vanturus_horror_game_menu");
		
			string vDollMoveEnd = mInfoController.GetStringData("Map_2_2_Donw_Doll_Anim_1");
			string vUseMachete = mInfoController.GetStringData("Use_item_2_2_machete");
			string vMapFollow = mInfoController.GetStringData("Map_2_3_FollowMonster");
			// Map_2_3_FollowMonster is written by the FollowMonster branch of
			// csTileMap_2_3_Controller; once set, this map spawns the rat at the player's start
			// tile on load.
			if(vMapFollow == "Y") {
				CreateMonsterRat();
			}

			if(vUseMachete == "Y") {
				mPictureCutObj.SetActive(true);
			}
			
			if(vDollMoveEnd == "Y") {
				string vDollCreateMonster = mInfoController.GetStringData("Create_Monster_RatMonster");
				
				// Once Anim_1 is set the lower dolls stay hidden in every sub-case.
				mDownDoll[0].SetActive(false);
				mDownDoll[1].SetActive(false);
				
				if(vDollCreateMonster == "Y") {
					string vDollBackEnd = mInfoController.GetStringData("Map_2_2_Donw_Doll_Anim_2");
					
					if(vDollBackEnd == "Y") {
						//UP인형 숨기기
						mUpDollObj[0].SetActive(false);
						mUpDollObj[1].SetActive(false);
						mTile_11_4_Info.mEnableMove = true;
						mTile_11_4_Info.mHaveEvent = false;
						mTile_11_8_Info.mEnableMove = true;
						mTile_11_8_Info.mHaveEvent = false;
					} else {
						// Puts the upper dolls at y = -3.68, the same spot the Map_2_2_Monster
						// branch moves them to, keeping x and setting z to 0.
						mUpDollObj[0].transform.position = new Vector3(mUpDollObj[0].transform.position.x, -3.68f, 0f);
						mUpDollObj[1].transform.position = new Vector3(mUpDollObj[1].transform.position.x, -3.68f, 0f);
						mTile_11_4_Info.mEnableMove = false;
						mTile_11_4_Info.mHaveEvent = true;
						mTile_11_8_Info.mEnableMove = false;
						mTile_11_8_Info.mHaveEvent = true;
					}
				} else {
					// Anim_1 is set but the rat was never created, so both tiles are passable.
					mTile_11_4_Info.mEnableMove = true;
					mTile_11_4_Info.mHaveEvent = false;
					mTile_11_8_Info.mEnableMove = true;
					mTile_11_8_Info.mHaveEvent = false;	
				}
			} else {
				string vDollStartEnd = mInfoController.GetStringData("Map_2_2_Start_Anim");
				
				if(vDollStartEnd == "Y") {
					// Shows the lower dolls and fires the Default trigger rather than the Down
					// trigger used when the event first runs.
					mDownDoll[0].SetActive(true);
					mDownDoll[1].SetActive(true);
	                Animator anim = mDownDoll[0].GetComponentInChildren<Animator>();
	                anim.SetTrigger("Default");
					anim = mDownDoll[1].GetComponentInChildren<Animator>();
	                anim.SetTrigger("Default");
					mTile_11_4_Info.mEnableMove = false;
					mTile_11_4_Info.mHaveEvent = true;
					mTile_11_8_Info.mEnableMove = false;
					mTile_11_8_Info.mHaveEvent = true;
				}
			}
			
		} else if(mCharType == "Priscilla") {
			csBGMManager.PlayBGM("BGM_floor_2");

            // For this character the chain starts only if Map_2_7_Start_Anim is set and
            // Map_2_2_Hide_Character is not; TimeStart and then CharStop follow through Listener.
            string vState = mInfoController.GetStringData("Map_2_7_Start_Anim");

            if(vState == "Y") {
                string vChar = mInfoController.GetStringData("Map_2_2_Hide_Character");

                if(vChar != "Y") {
                    mPlayController.ShowCenterMessageSingle(LO.String("text_2_1_16"), this, "TimeStart", string.Empty);
                }
            }
		}
	}
	
	/// <summary>
	/// base.Listener runs first for every tag, then at most one branch below matches _tag; other
	/// tags reach only the base.
	/// </summary>
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null) {
		base.Listener(_tag, _info);

		// Runs on the first pass only. Start_Anim is written here, so later calls skip the Down
		// animation and CustomStart takes its restore path instead.
		if(_tag == "Map_2_2_Doll_Down") {
			if(mCharType == "Demian") {
				string vState = mInfoController.GetStringData("Map_2_2_Start_Anim");

				if(vState != "Y") {
					mDownDoll[0].SetActive(true);
					mDownDoll[1].SetActive(true);
	                Animator anim = mDownDoll[0].GetComponentInChildren<Animator>();
	                anim.SetTrigger("Down");
					anim = mDownDoll[1].GetComponentInChildren<Animator>();
	                anim.SetTrigger("Down");
	                mInfoController.SetStringData("Map_2_2_Start_Anim", "Y");
					
					mTile_11_4_Info.mEnableMove = false;
					mTile_11_4_Info.mHaveEvent = true;
					mTile_11_8_Info.mEnableMove = false;
					mTile_11_8_Info.mHaveEvent = true;
				}
			}
		} else if(_tag == "Map_2_2_Monster") {
			string vUseMachete = mInfoController.GetStringData("Use_item_2_2_machete");
			
			// With the machete used, only the screen shakes. Otherwise the doll move needs
			// Map_2_2_Picture set and runs once, guarded by Anim_2.
			if(vUseMachete != "Y") {
				string vPicture = mInfoController.GetStringData("Map_2_2_Picture");
			
				if(vPicture == "Y") {
					string vDollBackEnd = mInfoController.GetStringData("Map_2_2_Donw_Doll_Anim_2");

					if(vDollBackEnd != "Y") {
						csBGMManager.PlayEffect("sound_2_15_doll_move");

						// The Map_2_2_Monster_1 tag leads to the popup branch below, whose own tag
						// is CreateMonster.
						mPlayController.ShowCenterMessageSingle(LO.String("text_2_2_24"), this, "Map_2_2_Monster_1", "2");

						mUpDollObj[0].transform.position = new Vector3(mUpDollObj[0].transform.position.x, -3.68f, 0f);
						mUpDollObj[1].transform.position = new Vector3(mUpDollObj[1].transform.position.x, -3.68f, 0f);

						// Anim_2 is written here, before the message chain finishes, so
						// re-entering this branch does nothing even while the rat is still
						// pending.
						mInfoController.SetStringData("Map_2_2_Donw_Doll_Anim_2", "Y");
					}
				}
			} else if(vUseMachete == "Y") {
				mPlayController.ShakeScreen(false);
			}
		} else if(_tag == "Map_2_2_Monster_1") {
			mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_q1"), "ui_gameplay_demian1_hate", this, "CreateMonster");
		} else if(_tag == "CreateMonster") {
			// Both tiles are blocked before the 2-second delay starts.
			mTile_11_4_Info.mEnableMove = false;
			mTile_11_4_Info.mHaveEvent = true;
			mTile_11_8_Info.mEnableMove = false;
			mTile_11_8_Info.mHaveEvent = true;

			// Invoke looks the method up by name after 2 seconds, so renaming
			// TilePassCreateMonsterRat would break this call without a compile error.
			Invoke("TilePassCreateMonsterRat", 2f);
        } else if(_tag == "Map_2_2_Sec_Monster") {
			// Needs the catcher_room_key_tail flag. Map_2_2_Sec_Monster is written before the
			// spawn call, so if a rat already exists the flag is still recorded and no second rat
			// appears.
			string vSec = mInfoController.GetStringData("Get_item_2_2_catcher_room_key_tail");
			
			if(vSec == "Y") {
				string vCreateMonster = mInfoController.GetStringData("Map_2_2_Sec_Monster");
				
				if(vCreateMonster != "Y") {
					mInfoController.SetStringData("Map_2_2_Sec_Monster", "Y");
					
					// Replaces the start tile for the rest of this controller's life, so any later
					// TilePassCreateMonsterRat call also uses the second tile.
					mMonsterStartTile = mMonsterStartTile_Sec;
					TilePassCreateMonsterRat();
				}
			}
        } else if(_tag == "TimeStart") {
            // ShowTimerUI gets 10 and the CharStop tag, which continues the chain in the next
            // branch.
            mPlayController.ShowTimerUI(10, this, "CharStop");
        } else if(_tag == "CharStop") {
            mPlayController.HideKeyPad();
            // Hiding the keypad and setting csCharacterNav speed to 0 halt the character before
            // the dad is spawned.
            mCharController.gameObject.GetComponent<csCharacterNav>().mSpeed = 0f;
            CreateMonsterDad();
        } else if(_tag == "TimeStop") {
			mPlayController.StopTimerUI();
		} else if(_tag == "RemoveDoneListener") {
			// Turns saving back on after a spawner turned it off, and stops both chase sounds
			// either spawner may have started.
			mPlayController.mSaveState = true;
			
			csBGMManager.StopEffect("sound_2_10_rat_monster_walk");
			csBGMManager.StopEffect("sound_2_11_footsteps");
		}
	}
	
	/// <summary>
	/// Spawns the rat at mMonsterStartTile and records Create_Monster_RatMonster, which CustomStart
	/// reads to restore the dolls. It does nothing for characters other than Demian or when a rat
	/// already exists.
	/// </summary>
	void TilePassCreateMonsterRat() {
		if(mCharType != "Demian") {
			return;
		}
		
		if(mRatMonsterObject != null) {
			return;
		}

		GameObject vPlayerObject = mPlayController.mPlayerObject;
		
		// The prefab instance is parented to the map container, then its components are wired and
		// it is moved to the start tile.
		mRatMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianRatDollBase");
		mRatMonsterObject.transform.parent = mPlayController.mMapContainer.transform;
		
		csMonsterNav vMonsterController = mRatMonsterObject.GetComponent<csMonsterNav>();
		// The monster navigates with this map's csTileController and faces the player object read
		// above.
		vMonsterController.mTileController = gameObject.GetComponent<csTileController>();
		vMonsterController.mStartPosition = mMonsterStartTile;
		mRatMonsterObject.transform.position = mMonsterStartTile.transform.position;
		
		csMonsterDirection vMonsterDirectionController = mRatMonsterObject.GetComponent<csMonsterDirection>();
		vMonsterDirectionController.mPlayerObject = vPlayerObject;
		
		mInfoController.SetStringData("Create_Monster_RatMonster", "Y");

		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_2_10_rat_monster_walk");

		mPlayController.mSaveState = false;
	}
	
	/// <summary>
	/// Load-time variant that spawns at the player's start tile. It is skipped entirely when
	/// Map_3_Pyramid_State is Y and, unlike TilePassCreateMonsterRat, writes no flag.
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

	/// <summary>
	/// Spawns the dad object for Priscilla only, once per controller, at the player's start tile.
	/// </summary>
	void CreateMonsterDad() {
        if(mCharType != "Priscilla") {
            return;
        }
		
		if(mDadObj != null) {
			return;
		}

        GameObject vPlayerObject = mPlayController.mPlayerObject;
        GameObject vStartPostion = mCharController.mPlayerStartTile;
		
		mDadObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianDadBase");
		mDadObj.transform.parent = mPlayController.mMapContainer.transform;
		
		csMonsterNav vMonsterController = mDadObj.GetComponent<csMonsterNav>();
        // Unlike the rat spawners, this one explicitly enables csMonsterNav and csMonsterDirection
        // and sets mIsPlaying and mCharFollowStop, overriding whatever the prefab holds for them.
        vMonsterController.enabled = true;
		vMonsterController.mTileController = gameObject.GetComponent<csTileController>();
		vMonsterController.mStartPosition = vStartPostion;
		mDadObj.transform.position = vMonsterController.mStartPosition.transform.position;
		
		csMonsterDirection vMonsterDirectionController = mDadObj.GetComponent<csMonsterDirection>();
        vMonsterDirectionController.enabled = true;
		vMonsterDirectionController.mPlayerObject = vPlayerObject;
        vMonsterDirectionController.mIsPlaying = true;
        vMonsterController.mCharFollowStop = false;

		csBGMManager.PlayBGM("BGM_monster");
        // RemoveDoneListener stops this footsteps effect.
        csBGMManager.PlayEffect("sound_2_11_footsteps");

		mPlayController.mSaveState = false;
	}
	
}
