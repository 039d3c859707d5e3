/*
 * Rebuilds one floor-1 map scene from saved flags on start. It hides the page object once the book
 * page is collected. It schedules a doll spawn 1s later when the 1_7 doll event has fired and the
 * doll has not been stopped. After the mirror item it shows the flicker and crack objects and
 * starts two looping effects. Listener only cleans up on "RemoveDoneListener".
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_8_Controller : csEventTileMapBase
{
	public GameObject mHidePaperObj;
	public GameObject mShoeCrackObj;
	public GameObject mFlickeringlyObj;

	private GameObject mDollMonsterObj;

	public override void CustomStart ()
	{
		csBGMManager.PlayBGM("BGM_floor_1");
		string aGetBookPage = mInfoController.GetStringData("Get_item_1_6_book_page");
		
		if(aGetBookPage == "Y")
		{
			mHidePaperObj.SetActive(false);
		}
		string aPrTileEvent2 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
		if(aPrTileEvent2 == "Y")
		{
			string aDollMonsterStop = mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
			if(aDollMonsterStop != "Y")
			{
				// CreateMonsterDoll checks the character itself, so for anyone but Priscilla this
				// delayed call does nothing.
				Invoke("CreateMonsterDoll",1f);
			}
		}
		string aGetMirrorN = mInfoController.GetStringData("Get_item_1_8_mirror_N");
		if(aGetMirrorN == "Y")
		{
			mFlickeringlyObj.SetActive(true);
			csBGMManager.PlayEffect("sound_0_100_whisper_loop");
			csBGMManager.PlayEffect("sound_1_25_flashing_lamp");
			mShoeCrackObj.SetActive(true);
		}
	}
	public override void Listener (string _tag = "" , Dictionary<string,string> _info = null)
	{
		base.Listener(_tag,_info);

		if (_tag == "RemoveDoneListener")
		{
			// Turns saving back on, which the doll spawn turns off, and stops all three looping
			// effects this scene can start.
			mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
			csBGMManager.StopEffect("sound_0_100_whisper_loop");
			csBGMManager.StopEffect("sound_1_25_flashing_lamp");
		}
	}

	private void CreateMonsterDoll ()
	{
		// Spawns only for Priscilla and only if this controller has no doll yet.
		if(mCharType != "Priscilla")
			return;

		// Exit
		if(mDollMonsterObj != null)
			return;

		GameObject aPlayerObj = mPlayController.mPlayerObject;
		GameObject aStartPosObj = mCharController.mPlayerStartTile;
		mDollMonsterObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
		mDollMonsterObj.transform.parent = mPlayController.mMapContainer.transform;
		csMonsterNav aMonsterNav = mDollMonsterObj.GetComponent<csMonsterNav>();
		aMonsterNav.mTileController = gameObject.GetComponent<csTileController>();				
		// The doll starts on the player's start tile, the same spot the player entered from.
		aMonsterNav.mStartPosition = aStartPosObj;
		mDollMonsterObj.transform.position = aMonsterNav.mStartPosition.transform.position;
		csMonsterDirection aMonsterDirection = mDollMonsterObj.GetComponent<csMonsterDirection>();
		aMonsterDirection.mPlayerObject = aPlayerObj;
		aMonsterDirection.mSpecailDie = true;
		aMonsterDirection.mListener = this;
		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		mPlayController.mSaveState = false;
	}
}
