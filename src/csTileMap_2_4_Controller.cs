/*
 * Sets up one tile map on load. Demian gets the floor music, the following rat if
 * Map_2_3_FollowMonster is set, and an unlocked tile 9_0 event once Success_Chess is set.
 * Priscilla gets only the music.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_4_Controller : csEventTileMapBase {
	public csItemHaveEvent mTile_9_0_Event;
	
	private GameObject mRatMonsterObject;
	
	public override void CustomStart() {
		if(mCharType == "Demian") {
			csBGMManager.PlayBGM("BGM_floor2_vanturus_horror_game_menu");
			
			string vSuccessChess = mInfoController.GetStringData("Success_Chess");
			string vMapFollow = mInfoController.GetStringData("Map_2_3_FollowMonster");
			
			if(vMapFollow == "Y") {
				CreateMonsterRat();
			}
			
			if(vSuccessChess == "Y") {
				mTile_9_0_Event.mEventState = "UNLOCK";
			}
		} else if(mCharType == "Priscilla") {
			csBGMManager.PlayBGM("BGM_floor_2");
		}
	}
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null) {
		base.Listener(_tag, _info);

		// Turns saving back on after CreateMonsterRat turned it off, and stops the rat's walking
		// sound.
		if(_tag == "RemoveDoneListener") {
			mPlayController.mSaveState = true;
			
			csBGMManager.StopEffect("sound_2_10_rat_monster_walk");
		}
	}

	/// <summary>
	/// Spawns the rat at the player's start tile unless Map_3_Pyramid_State is Y, the character is
	/// not Demian, or this controller already holds a rat.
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
