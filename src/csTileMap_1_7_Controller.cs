/*
 * Sets up one map scene on start for either of two playable characters and reacts to tagged events
 * passed to Listener. CustomStart reads "Y" flags from mInfoController to pick music, show
 * one-time popups, restore the flower tiles and the unlock state of mTile_7_9_Event, and, for
 * Priscilla, spawn a doll monster after 1s or start an endless thorn cycle. Listener runs a
 * two-step flower event that returns to itself through a 0.5s Invoke, spawns the doll on the tile
 * event, chains a death message and cleans up on "RemoveDoneListener". Both spawn methods share
 * mDollMonsterObj, so each instance holds at most one doll.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_7_Controller : csEventTileMapBase
{
	public GameObject mHideFlowerObj;
	public GameObject mShowFlowerObj;
	public GameObject mDollStartPos;
	public csItemHaveEvent mTile_7_9_Event;

	/// <summary>
	/// Indexes 0, 1 and 2 are used by the thorn cycle, so the list needs at least three entries.
	/// </summary>
	public List<csThornController> mThornController = new List<csThornController>();
	/// <summary>
	/// Indexes 0 to 3 are read and written directly, so the list needs at least four entries.
	/// </summary>
	public List<csTileInfo> mFlowerInfo = new List<csTileInfo>();

	/// <summary>
	/// Set by whichever spawn method runs first; once non-null, both spawn methods return early.
	/// </summary>
	private GameObject mDollMonsterObj;

	public override void CustomStart ()
	{
		// Only these two character names are handled; any other value leaves the scene without
		// music or setup.
		if (mCharType == "Demian")
		{
			csBGMManager.PlayBGM("BGS_floor1_staticpony1_dmmmmdmddmmm");

			string aStartAnim = mInfoController.GetStringData("Map_1_7_Start_Anim");
			// The flag is saved right after the popup call, so the intro message shows only on the
			// first visit.
			if(aStartAnim != "Y")
			{
				mPlayController.ShowCharacterMessagePopup(LO.String("text_1_7_1"),"ui_gameplay_priscilla2_basic",this,"Not");
				mInfoController.SetStringData("Map_1_7_Start_Anim","Y");
			}
			string aPrTileEvent2 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
			if(aPrTileEvent2 == "Y")
			{
				// Restores the unlocked state set by the "Map_1_7_Pr_Tile_Event_2" branch of
				// Listener when the scene is entered again.
				mTile_7_9_Event.mEventState = "UNLOCK";
			}
		}
		else if (mCharType == "Priscilla")
		{
					
			csBGMManager.PlayBGM("BGM_floor_1");

			string aPrTileEvent1 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_1");
			// Reproduces the final state of the "Map_1_7_Pr_Tile_Event_1_1" branch, so the flower
			// tiles look and behave the same on re-entry as right after the event.
			if(aPrTileEvent1 == "Y")
			{
				mFlowerInfo[0].mHaveEvent = false;
				mFlowerInfo[1].mHaveEvent = false;
				mFlowerInfo[2].mEnableMove = false;
				mFlowerInfo[3].mEnableMove = false;
				mFlowerInfo[2].mHaveEvent = true;
				mFlowerInfo[3].mHaveEvent = true;

				mHideFlowerObj.SetActive(false);
				mShowFlowerObj.SetActive(true);
			}
			else
			{
				// Before the flower event, tiles 2 and 3 carry no event; tiles 0 and 1 keep
				// whatever the scene set.
				mFlowerInfo[2].mHaveEvent = false;
				mFlowerInfo[3].mHaveEvent = false;
			}
			string aBrokenMirrorAction = mInfoController.GetStringData("Map_3_8_Brokne_Mirror_Action");
			if(aBrokenMirrorAction == "Y")
			{
				// This loop is stopped in the "RemoveDoneListener" branch.
				csBGMManager.PlayEffect("sound_0_100_whisper_loop");
			}
			string aPrStartMsg = mInfoController.GetStringData("Map_1_7_Pr_Start_Msg");
			if(aPrStartMsg != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String("text_1_7_1"),this,"Not");
				mInfoController.SetStringData("Map_1_7_Pr_Start_Msg","Y");
			}
			string aPrTileEvent2 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
			if(aPrTileEvent2 == "Y")
			{
				mTile_7_9_Event.mEventState = "UNLOCK";
				string aDollMonsterStop = mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
				if(aDollMonsterStop != "Y")
				{
					// The delayed spawn places the doll on the player's start tile, not on
					// mDollStartPos.
					Invoke("CreateMonsterDoll",1f);
				}
			}
			string aGetMirrorN = mInfoController.GetStringData("Get_item_1_8_mirror_N");
			if(aGetMirrorN == "Y")
			{
				// Starts the same alternating cycle as ThornFirst: thorns 0 and 2, then 1.3s later
				// thorn 1, then 1.3s later 0 and 2 again.
				mThornController[0].ThornStart();
				mThornController[2].ThornStart();
				Invoke("ThornSecond",1.3f);
			}
			// Resets the arrival flag that csTileMap_1_9_Controller sets to "Y" once its bookshelf
			// event is done.
			mInfoController.SetStringData("Map_1_9_Arrival","N");
		}
	}
	/// <summary>
	/// ThornFirst and ThornSecond schedule each other by name, giving a 2.6s cycle; this class has
	/// no stop condition for it.
	/// </summary>
	private void ThornFirst ()
	{
		mThornController[0].ThornStart();		
		mThornController[2].ThornStart();		
		Invoke("ThornSecond",1.3f);
	}
	private void ThornSecond ()
	{
		mThornController[1].ThornStart();
		Invoke("ThornFirst",1.3f);
	}

	/// <summary>
	/// The base handler runs first for every tag; the tag strings here also serve as save keys and
	/// Invoke targets.
	/// </summary>
	public override void Listener (string _tag = "" , Dictionary<string,string> _info = null)
	{
		base.Listener(_tag,_info);

		if(_tag == "Map_1_7_Pr_Tile_Event_1")
		{
			string aGetWhiteRose = mInfoController.GetStringData("Get_item_1_6_white_rose");
			// Without the white rose item this tag does nothing, so the event can fire later once
			// the item is held.
			if(aGetWhiteRose == "Y")
			{
				string aPrTileEvent1 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_1");
				// Skips the event if it has already been saved as done.
				if(aPrTileEvent1 != "Y")
				{
					// The keypad stays hidden until the follow-up branch calls ShowKeyPad 0.5s
					// later.
					mPlayController.HideKeyPad();
					mPlayController.ShakeScreen(false);
					csBGMManager.PlayEffect("sound_3_103_door_slam");
					// Invoke can only call a method by name, so the wrapper below routes the delay
					// back into Listener with the follow-up tag.
					Invoke("Map_1_7_Pr_Tile_Event_1_1",0.5f);
				}
			}
		}
		else if(_tag == "Map_1_7_Pr_Tile_Event_1_1")
		{
			csBGMManager.PlayEffect("sound_7_10_broken_vase");

			mFlowerInfo[0].mHaveEvent = false;
			mFlowerInfo[1].mHaveEvent = false;
			mFlowerInfo[2].mEnableMove = false;
			mFlowerInfo[3].mEnableMove = false;
			mFlowerInfo[2].mHaveEvent = true;
			mFlowerInfo[3].mHaveEvent = true;

			// Saving the flag here lets CustomStart rebuild the same tile state on re-entry.
			mInfoController.SetStringData("Map_1_7_Pr_Tile_Event_1" , "Y");

			mHideFlowerObj.SetActive(false);
			mShowFlowerObj.SetActive(true);

			mPlayController.ShowKeyPad();
		}
		else if(_tag == "Map_1_7_Pr_Tile_Event_2")
		{
			string aGetWhiteRose = mInfoController.GetStringData("Get_item_1_6_white_rose");
			if(aGetWhiteRose == "Y")
			{
				string aPrTileEvent2 = mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
				if(aPrTileEvent2 != "Y")
				{
					// This spawn uses mDollStartPos; the delayed spawn on re-entry uses the player
					// start tile instead.
					TileEventCreateMonsterDoll();
					mInfoController.SetStringData("Map_1_7_Pr_Tile_Event_2" , "Y");
					// Matches the unlock that CustomStart applies when this flag is "Y".
					mTile_7_9_Event.mEventState = "UNLOCK";
				}
			}
		}
		else if (_tag == "CharacterDie")
		{
			// The message's callback tag "CharacterDie_1" leads to the next branch, so the death
			// happens only after the message.
			mPlayController.ShowCenterMessageSingle(LO.String("text_1_7_3"),this,"CharacterDie_1",string.Empty);
		}
		else if (_tag == "CharacterDie_1")
		{
			mCharController.CharacterDie("Default",0.5f);
		}
		else if (_tag == "RemoveDoneListener")
		{
			// Re-enables saving, which the spawn methods turn off, and stops the loops this
			// controller started.
			mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
			csBGMManager.StopEffect("sound_0_100_whisper_loop");
		}
	}
	/// <summary>
	/// Wrapper that lets Invoke reach Listener with the "Map_1_7_Pr_Tile_Event_1_1" tag.
	/// </summary>
	private void Map_1_7_Pr_Tile_Event_1_1 ()
	{
		Listener("Map_1_7_Pr_Tile_Event_1_1");
	}
	private void CreateMonsterDoll ()
	{
		// Spawns only for Priscilla and only when no doll exists yet.
		if(mCharType != "Priscilla")
			return;

		// Exit
		if(mDollMonsterObj != null)
			return;

		GameObject aPlayerObj = mPlayController.mPlayerObject;
		GameObject aStartPosObj = mCharController.mPlayerStartTile;
		mDollMonsterObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
		// The doll is parented to the map container, not to this controller.
		mDollMonsterObj.transform.parent = mPlayController.mMapContainer.transform;
		csMonsterNav aMonsterNav = mDollMonsterObj.GetComponent<csMonsterNav>();
		aMonsterNav.mTileController = gameObject.GetComponent<csTileController>();				
		aMonsterNav.mStartPosition = aStartPosObj;
		// The doll appears at the player's start tile.
		mDollMonsterObj.transform.position = aMonsterNav.mStartPosition.transform.position;
		csMonsterDirection aMonsterDirection = mDollMonsterObj.GetComponent<csMonsterDirection>();
		aMonsterDirection.mPlayerObject = aPlayerObj;
		aMonsterDirection.mSpecailDie = true;
		aMonsterDirection.mListener = this;
		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		// Saving stays off while the doll is active, until "RemoveDoneListener" sets it back.
		mPlayController.mSaveState = false;
	}

	/// <summary>
	/// Same setup as CreateMonsterDoll except the spawn point is mDollStartPos and a creation flag
	/// is saved.
	/// </summary>
	private void TileEventCreateMonsterDoll ()
	{
		if(mCharType != "Priscilla")
			return;

		// Exit
		if(mDollMonsterObj != null)
			return;

		GameObject aPlayerObj = mPlayController.mPlayerObject;
		mDollMonsterObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
		mDollMonsterObj.transform.parent = mPlayController.mMapContainer.transform;
		csMonsterNav aMonsterNav = mDollMonsterObj.GetComponent<csMonsterNav>();
		aMonsterNav.mTileController = gameObject.GetComponent<csTileController>();				
		aMonsterNav.mStartPosition = mDollStartPos;
		mDollMonsterObj.transform.position = aMonsterNav.mStartPosition.transform.position;
		csMonsterDirection aMonsterDirection = mDollMonsterObj.GetComponent<csMonsterDirection>();
		aMonsterDirection.mPlayerObject = aPlayerObj;
		aMonsterDirection.mSpecailDie = true;
		aMonsterDirection.mListener = this;
		// This flag is written here but not read by the maps in this document.
		mInfoController.SetStringData("Create_Monster_Map_1_7_Pr_Doll" ,"Y");
		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		mPlayController.mSaveState = false;
	}
}
