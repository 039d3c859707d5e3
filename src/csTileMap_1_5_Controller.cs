/*
 * Runs map 1_5 from saved flags: on entry it opens tile 5_7 once the map 1_4 puzzle is solved,
 * respawns a chasing doll one second later for whichever character has one active, and shows
 * ending boxes as opened. Box states come from csPlayerSecure rather than mInfoController, and
 * they apply to both characters. Listener handles only the two-step death and the
 * RemoveDoneListener cleanup. The spawn methods match those of map 1_4 and disable saving until
 * cleanup re-enables it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csTileMap_1_5_Controller : csEventTileMapBase
{
	public csTileInfo mTile_5_7_Info;
	public GameObject mTile_5_7_Obj;
	public GameObject mTile_6_7_HideObj;
	public GameObject mTile_6_7_ShowObj;
	public List<GameObject> mCloseBox = new List<GameObject>();
	public List<GameObject> mOpenBox = new List<GameObject>();

	/// <summary>
	/// Private and initially null, so only the Invoke from CustomStart fills it; the null guard
	/// stops a second doll.
	/// </summary>
	private GameObject mFireMonsterObject;

	private GameObject mDollMonsterObj;

	public override void CustomStart()
	{
		if (this.mCharType == "Demian")
		{
			string puzzleSuccess = this.mInfoController.GetStringData("Map_1_4_Puzzle_Success");
			string createFireMonster = this.mInfoController.GetStringData("Create_Monster_FireMonster");
			csBGMManager.PlayBGM("BGS_floor1_staticpony1_dmmmmdmddmmm");
			// The flag is written by map 1_4 when its doll first spawns, so the chase follows the
			// player into this map.
			if (createFireMonster == "Y")
			{
				base.Invoke("CreateMonsterFireDoll", 1f);
			}
			// A solved map 1_4 puzzle makes tile 5_7 walkable, hides its blocking object and swaps
			// the 6_7 visuals.
			if (puzzleSuccess == "Y")
			{
				this.mTile_5_7_Info.mEnableMove = true;
				this.mTile_5_7_Obj.SetActive(false);
				this.mTile_6_7_HideObj.SetActive(false);
				this.mTile_6_7_ShowObj.SetActive(true);
			}
		}
		else if (this.mCharType == "Priscilla")
		{
			csBGMManager.PlayBGM("BGM_floor_1");
			string prTileEvent2 = this.mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
			if (prTileEvent2 == "Y")
			{
				string dollMonsterStop = this.mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
				if (dollMonsterStop != "Y")
				{
					base.Invoke("CreateMonsterDoll", 1f);
				}
			}
		}
		// The loop runs from 1 because the keys are one-based: i = 1 reads Demian_EndingBox_1 and
		// toggles index 0. mOpenBox needs at least as many entries as mCloseBox, or indexing
		// throws.
		for (int i = 1; i <= this.mCloseBox.Count; i++)
		{
			string endingBox = csPlayerSecure.GetInstance().GetString("Demian_EndingBox_" + i.ToString());
			if (endingBox == "Y")
			{
				this.mCloseBox[i - 1].SetActive(false);
				this.mOpenBox[i - 1].SetActive(true);
			}
		}
	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);
		if (_tag == "CharacterDie")
		{
			this.mPlayController.ShowCenterMessageSingle(LO.String("text_1_7_3"), this, "CharacterDie_1", string.Empty);
		}
		else if (_tag == "CharacterDie_1")
		{
			this.mCharController.CharacterDie("Default", 0.5f);
		}
		else if (_tag == "RemoveDoneListener")
		{
			// Re-enables saving and stops the footstep loop that the spawn methods start.
			this.mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
			return;
		}
	}

	/// <summary>
	/// Same respawn rule as map 1_4: no doll once the pyramid state is "Y", and the doll is placed
	/// on the player's start tile.
	/// </summary>
	private void CreateMonsterFireDoll()
	{
		string pyramidState = this.mInfoController.GetStringData("Map_3_Pyramid_State");
		if (pyramidState != "Y")
		{
			if (this.mCharType != "Demian")
			{
				return;
			}
			if (this.mFireMonsterObject != null)
			{
				return;
			}
			GameObject playerObject = this.mPlayController.mPlayerObject;
			GameObject playerStartTile = this.mCharController.mPlayerStartTile;
			this.mFireMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
			this.mFireMonsterObject.transform.parent = this.mPlayController.mMapContainer.transform;
			csMonsterNav monsterNav = this.mFireMonsterObject.GetComponent<csMonsterNav>();
			monsterNav.mTileController = base.gameObject.GetComponent<csTileController>();
			monsterNav.mStartPosition = playerStartTile;
			this.mFireMonsterObject.transform.position = monsterNav.mStartPosition.transform.position;
			csMonsterDirection monsterDirection = this.mFireMonsterObject.GetComponent<csMonsterDirection>();
			monsterDirection.mPlayerObject = playerObject;
			this.mInfoController.SetStringData("Create_Monster_FireMonster", "Y");
			csBGMManager.PlayBGM("BGM_monster");
			csBGMManager.PlayEffect("sound_1_16_footstep");
			this.mPlayController.mSaveState = false;
		}
	}

	/// <summary>
	/// Priscilla's doll spawns with mSpecailDie set and this controller as its mListener, and does
	/// not write the fire-monster flag.
	/// </summary>
	private void CreateMonsterDoll()
	{
		if (this.mCharType != "Priscilla")
		{
			return;
		}
		if (this.mDollMonsterObj != null)
		{
			return;
		}
		GameObject playerObject = this.mPlayController.mPlayerObject;
		GameObject playerStartTile = this.mCharController.mPlayerStartTile;
		this.mDollMonsterObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
		this.mDollMonsterObj.transform.parent = this.mPlayController.mMapContainer.transform;
		csMonsterNav monsterNav = this.mDollMonsterObj.GetComponent<csMonsterNav>();
		monsterNav.mTileController = base.gameObject.GetComponent<csTileController>();
		monsterNav.mStartPosition = playerStartTile;
		this.mDollMonsterObj.transform.position = monsterNav.mStartPosition.transform.position;
		csMonsterDirection monsterDirection = this.mDollMonsterObj.GetComponent<csMonsterDirection>();
		monsterDirection.mPlayerObject = playerObject;
		monsterDirection.mSpecailDie = true;
		monsterDirection.mListener = this;
		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		this.mPlayController.mSaveState = false;
	}
}
