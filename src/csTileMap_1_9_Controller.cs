/*
 * Opens one map scene in one of two modes. During either Sue ending, it opens the bookcase and
 * 0.5s later forwards "Sue_Ending_1_Start" to mSuePrologue; otherwise it restores the bookshelf
 * puzzle and books from saved flags and may schedule the doll spawn. The bookshelf event is a
 * chain: the camera pans to the shelf, its callback "ChangeTarget" plays the opening animation,
 * 1.1s later the ChangeTarget method pans back to the character, and that callback
 * "ChangeTarget_Char" unlocks the tiles and saves the arrival flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_9_Controller : csEventTileMapBase
{
	public GameObject mBookShelfObj;
	public Animator mBookCaseAnim;
	public csTileInfo mTile_4_3_Info;
	public csTileInfo mTile_4_4_Info;
	public csTileInfo mTile_4_5_Info;
	public csTileInfo mTile_4_7_Info;
	public csEventReceiver mSuePrologue;

	public GameObject mBook_1_Obj;
	public GameObject mBook_2_Obj;

	private GameObject mDollMonsterObj;

	public override void CustomStart ()
	{
		mPlayController.DisableBlackCoverUnderUI();
		string aEndingStateLevel = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		if(aEndingStateLevel == "Sue_Ending_1" || aEndingStateLevel == "Sue_Ending_2")
		{
			mPlayController.DisableBlackCoverUnderUI();
			mBookCaseAnim.SetTrigger("Open");

			Invoke("SueEnding_1" , 0.5f);
		}
		else
		{	
			// Normal

			csBGMManager.PlayEffect("sound_6_24_clock_tick");
			csBGMManager.PlayBGM("BGM_floor_1");

			// In normal mode tile 4_7 is always blocked, whatever the saved flags say.
			mTile_4_7_Info.mEnableMove = false;

			string aUseUpBlackbook = mInfoController.GetStringData("Use_Up_item_4_9_blackbook");
			string aUseDownBlackbook = mInfoController.GetStringData("Use_Down_item_4_9_blackbook");
			string aBookShelfEvent = mInfoController.GetStringData("Map_1_9_BookShelf_Event");

			// When the bookshelf event is done, this applies the same tile changes as the
			// "ChangeTarget_Char" branch and shows both books with the case already open.
			if(aBookShelfEvent == "Y")
			{
				mTile_4_3_Info.mEnableMove = true;
				mTile_4_3_Info.mHaveEvent = false;
				mTile_4_4_Info.mHaveEvent = false;
				mTile_4_5_Info.mEnableMove = false;
				mBook_1_Obj.SetActive(true);
				mBook_2_Obj.SetActive(true);
				
				mBookCaseAnim.SetTrigger("Open");
				mInfoController.SetStringData("Map_1_9_Arrival","Y");
			}
			else
			{
				// Before the event, each book appears on its own according to which blackbook use
				// flag is set, and tile 4_3 stays blocked.
				if(aUseUpBlackbook == "Y")
				{
					mBook_2_Obj.SetActive(true);
				}
				if(aUseDownBlackbook == "Y")
				{
					mBook_1_Obj.SetActive(true);
				}
				mTile_4_3_Info.mEnableMove = false;
			}
			string aPrTileEvent2 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
			if(aPrTileEvent2 == "Y")
			{
				// The doll spawn is skipped once the doll has been stopped, even if the 1_7 event
				// has fired.
				string aDollMonsterStop = mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
				if(aDollMonsterStop != "Y")
				{
					Invoke("CreateMonsterDoll",1f);
				}
			}
		}
	}

	public override void Listener (string _tag = "" , Dictionary<string,string> _info = null)
	{
		base.Listener(_tag,_info);

		if(_tag == "Map_1_9_BookShelf_Event")
		{
			mPlayController.HideKeyPad();
			// The keypad stays hidden through the whole camera chain until the "ChangeTarget_Char"
			// branch shows it again.
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(mBookShelfObj,2,this,"ChangeTarget");
		}
		else if(_tag == "ChangeTarget")
		{
			csBGMManager.PlayEffect("sound_4_36_bookcase_move");
			mBookCaseAnim.SetTrigger("Opening");
			
			// This Invoke calls the private ChangeTarget method, not Listener; the 1.1s delay lets
			// the opening animation play before the camera moves back.
			Invoke("ChangeTarget",1.1f);
		}
		else if(_tag == "ChangeTarget_Char")
		{
			// Last step of the chain: the player regains control and the shelf tiles switch to
			// their open state.
			mPlayController.ShowKeyPad();

			mTile_4_3_Info.mEnableMove = true;
			mTile_4_3_Info.mHaveEvent = false;
			mTile_4_4_Info.mHaveEvent = false;
			mTile_4_5_Info.mEnableMove = false;
			mInfoController.SetStringData("Map_1_9_Arrival","Y");
		}

		// A separate if rather than else-if, so it is tested for every tag but only acts on its
		// own.
		if (_tag == "RemoveDoneListener")
		{
			// Re-enables saving turned off by the doll spawn and stops the two effects this scene
			// may play.
			mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
			csBGMManager.StopEffect("sound_6_24_clock_tick");
		}
	}
	private void SueEnding_1 ()
	{
		mSuePrologue.Listener("Sue_Ending_1_Start",null);
	}
	private void ChangeTarget ()
	{
		// The camera returns to the character, and its callback "ChangeTarget_Char" finishes the
		// chain in Listener.
		mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(mCharController.gameObject,2,this,"ChangeTarget_Char");
	}
	private void CreateMonsterDoll ()
	{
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
