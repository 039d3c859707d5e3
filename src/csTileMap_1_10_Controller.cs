/*
 * Sets up a first-floor map from saved string flags. It plays the floor music, hides the rose once
 * it has been taken, and shows the tear object after the picture item was used. It may also spawn
 * a chasing doll, scheduled only after the Map_1_7 tile event and while Map_1_Doll_Monster_Stop
 * isn't "Y". Spawning turns saving off; the RemoveDoneListener tag turns saving back on and stops
 * the footstep loop that the spawn started.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_10_Controller : csEventTileMapBase {
	
	public GameObject mHideRoseObj;
	public GameObject mShowTearObj;
	private GameObject mDollMonsterObj;

	public override void CustomStart(){
		
		csBGMManager.PlayBGM("BGM_floor_1");
		
		string _hasRose = mInfoController.GetStringData("Get_item_1_10_blood_rose");
		
		if(_hasRose == "Y"){
						
			mHideRoseObj.SetActive(false);
			
		}		
		
		string _inMap_1_7_Pr = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");		
		
		if(_inMap_1_7_Pr=="Y"){			
			
			string _dollMonsterStop = mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
			
			if(_dollMonsterStop != "Y"){
				
				// Delayed one second by method name; CreateMonsterDoll then also checks the
				// character type and that no doll exists yet.
				Invoke("CreateMonsterDoll", 1);				
				
			}
			
		}

		string _hasGirl_3_2 = mInfoController.GetStringData("Use_item_3_2_girl_picture");
		
		if(_hasGirl_3_2 == "Y"){
						
			mShowTearObj.SetActive(true);
						
		}		


	}
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null){
		
		base.Listener(_tag, _info);
		
		if(_tag == "CharacterDie"){
			
			// The message popup is given the tag CharacterDie_1, so the death itself runs in a
			// second step from that tag.
			mPlayController.ShowCenterMessageSingle(LO.String("text_1_7_3"), this, "CharacterDie_1",
				string.Empty);	
			
		}else if(_tag == "CharacterDie_1"){
			
			mCharController.CharacterDie("Default", 0.5f);
			
		}else if(_tag == "RemoveDoneListener"){
			
			mPlayController.mSaveState = true;
			
			csBGMManager.StopEffect("sound_1_16_footstep");			
			
		}
		
	}
	
	private void CreateMonsterDoll(){
		
		// Only Priscilla is chased; the next guard stops a second spawn if this runs again.
		if(mCharType != "Priscilla"){
			
			return;
			
		}
		
		if(mDollMonsterObj != null){
			
			return;
			
		}
		
		GameObject _player = mPlayController.mPlayerObject;
		
		GameObject _tile = mCharController.mPlayerStartTile;
    
		mDollMonsterObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString(
				"DemianSmallDollBase");

     	mDollMonsterObj.transform.parent = mPlayController.mMapContainer.transform;
     
      	csMonsterNav _monsterNav = mDollMonsterObj.GetComponent<csMonsterNav>();
      	_monsterNav.enabled = true;
      	_monsterNav.mTileController = gameObject.GetComponent<csTileController>();
      	_monsterNav.mStartPosition = _tile;
      	// The doll starts on the tile where the player entered this map.
      	mDollMonsterObj.transform.position = _monsterNav.mStartPosition.transform.position;
      
      	csMonsterDirection _direction = mDollMonsterObj.GetComponent<csMonsterDirection>();
      	_direction.enabled = true;	
		
		_direction.mPlayerObject = _player;
	
		_direction.mSpecailDie = true;
		
		_direction.mListener =  this;	
      
      	csBGMManager.PlayBGM("BGM_monster");      
		
		csBGMManager.PlayEffect("sound_1_16_footstep");
      
		// Saving stays off until RemoveDoneListener reaches Listener.
		mPlayController.mSaveState = false;		
		
	}
	
}
