/*
 * Runs the story events of map 1_4 for two playable characters and keeps progress in "Y" flags
 * through mInfoController, so each visit rebuilds the scene from earlier choices. CustomStart
 * restores puzzle pieces, the tea set and a one-time pyramid message, and schedules a monster
 * spawn one second after entry when a flag calls for it. Listener branches on tag strings. Popups
 * receive this object and a follow-up tag, so a chain such as Map_1_4_MonsterMsg → _1 → _2 →
 * CreateMonster runs as successive callbacks. The three spawn methods build the same doll prefab,
 * aim it at the player and clear mSaveState, and RemoveDoneListener sets it back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csTileMap_1_4_Controller : csEventTileMapBase
{
	/// <summary>
	/// Spawn tile used only by TilePassCreateMonsterFireDoll; the other spawn paths place the doll
	/// on the player's start tile.
	/// </summary>
	public GameObject mMonsterStartTile;
	/// <summary>
	/// Set once a fire doll has been spawned; both fire-doll spawn methods return early when it is
	/// non-null, so repeated Invoke or tag calls create at most one per controller instance.
	/// </summary>
	public GameObject mFireMonsterObject;
	/// <summary>
	/// Slots 0, 1 and 2 pair with the puzzle1, puzzle2 and puzzle3 use flags; CustomStart indexes
	/// them directly, so a shorter list throws once the matching flag is "Y".
	/// </summary>
	public List<GameObject> mPuzzleObj = new List<GameObject>();
	public GameObject mTeaSetObj;
	public GameObject mTeaSetHideObj;

	/// <summary>
	/// Same single-spawn guard as mFireMonsterObject, for the Priscilla doll.
	/// </summary>
	private GameObject mDollMonsterObj;

	public override void CustomStart()
	{
		if (this.mCharType == "Demian")
		{
			string getPuzzle1 = this.mInfoController.GetStringData("Get_item_1_4_puzzle1");
			string createFireMonster = this.mInfoController.GetStringData("Create_Monster_FireMonster");
			string usePuzzle1 = this.mInfoController.GetStringData("Use_item_1_4_puzzle1");
			string usePuzzle2 = this.mInfoController.GetStringData("Use_item_1_5_puzzle2");
			string usePuzzle3 = this.mInfoController.GetStringData("Use_item_1_1_puzzle3");
			string puzzlePyramidItemGet = this.mInfoController.GetStringData("Map_1_4_Puzzle_Pyramid_Item_Get");
			csBGMManager.PlayBGM("BGS_floor1_staticpony1_dmmmmdmddmmm");
			// Placed puzzle pieces are shown only until the pyramid item is taken; after that no
			// slot is reactivated, whatever the use flags say.
			if (puzzlePyramidItemGet != "Y")
			{
				if (usePuzzle1 == "Y")
				{
					this.mPuzzleObj[0].SetActive(true);
				}
				if (usePuzzle2 == "Y")
				{
					this.mPuzzleObj[1].SetActive(true);
				}
				if (usePuzzle3 == "Y")
				{
					this.mPuzzleObj[2].SetActive(true);
				}
			}
			string pyramidState = this.mInfoController.GetStringData("Map_3_Pyramid_State");
			if (pyramidState == "Y")
			{
				string pyramidMsg = this.mInfoController.GetStringData("Map_1_4_Pyramid_Msg");
				// The flag is written right after the message, so it appears on the first entry
				// after the pyramid state turns "Y" and never again.
				if (pyramidMsg != "Y")
				{
					this.mPlayController.ShowCenterMessageSingle(LO.String("text_1_4_14"), this, "Not", string.Empty);
					this.mInfoController.SetStringData("Map_1_4_Pyramid_Msg", "Y");
				}
			}
			if (createFireMonster == "Y")
			{
				// Invoke finds the method by name at runtime, so this string must match the
				// private method exactly; the one-second delay lets the map finish setting up
				// first. The pyramid check inside can still cancel the spawn.
				base.Invoke("CreateMonsterFireDoll", 1f);
			}
			// Once the first puzzle item is picked up, the hidden tea set object is swapped for
			// the visible one on every later entry.
			if (getPuzzle1 == "Y")
			{
				this.mTeaSetHideObj.SetActive(false);
				this.mTeaSetObj.SetActive(true);
			}
		}
		else if (this.mCharType == "Priscilla")
		{
			csBGMManager.PlayBGM("BGM_floor_1");
			string prTileEvent2 = this.mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
			// The Priscilla doll chases only after the Map_1_7 tile event has fired and only until
			// the stop flag is set.
			if (prTileEvent2 == "Y")
			{
				string dollMonsterStop = this.mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
				if (dollMonsterStop != "Y")
				{
					base.Invoke("CreateMonsterDoll", 1f);
				}
			}
		}
	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		// The base handler runs first for every tag, and the branches below add the map-specific
		// reactions.
		base.Listener(_tag, _info);
		if (_tag == "Map_1_4_Start")
		{
			if (this.mCharType == "Demian")
			{
				string get2floorKey = this.mInfoController.GetStringData("Get_item_1_5_2floor_key");
				// The door slam and screen shake play once: after the second-floor key is taken,
				// before the fire doll exists, and only while Map_1_4_ShakeScreen is unset.
				if (get2floorKey == "Y")
				{
					string createFireMonster = this.mInfoController.GetStringData("Create_Monster_FireMonster");
					if (createFireMonster != "Y")
					{
						string shakeScreen = this.mInfoController.GetStringData("Map_1_4_ShakeScreen");
						if (shakeScreen != "Y")
						{
							csBGMManager.PlayEffect("sound_3_103_door_slam");
							this.mPlayController.ShakeScreen(false);
							this.mInfoController.SetStringData("Map_1_4_ShakeScreen", "Y");
							return;
						}
					}
				}
			}
			else if (this.mCharType == "Priscilla")
			{
				string priscillaAnim = this.mInfoController.GetStringData("Priscilla_Map_1_4_Anim");
				if (priscillaAnim != "Y")
				{
					string getRustySword = this.mInfoController.GetStringData("Get_item_1_2_rusty_sword");
					string getFlowerSeed = this.mInfoController.GetStringData("Get_item_1_4_flower_seed");
					// The whisper message needs both the rusty sword and the flower seed, and its
					// flag is written in the same step so it never repeats.
					if (getRustySword == "Y" && getFlowerSeed == "Y")
					{
						csBGMManager.PlayEffect("sound_0_100_whisper_loop");
						this.mPlayController.ShowCenterMessageSingle(LO.String("text_1_4_20"), this, "Not", string.Empty);
						this.mInfoController.SetStringData("Priscilla_Map_1_4_Anim", "Y");
					}
				}
			}
		}
		else if (_tag == "Map_1_4_MonsterMsg")
		{
			// Starts the three-popup warning chain. It only starts between picking up the key and
			// the fire doll's creation, which ends the chain by setting
			// Create_Monster_FireMonster.
			string get2floorKey = this.mInfoController.GetStringData("Get_item_1_5_2floor_key");
			if (get2floorKey == "Y")
			{
				string createFireMonster = this.mInfoController.GetStringData("Create_Monster_FireMonster");
				if (createFireMonster != "Y")
				{
					this.mPlayController.ShowMessagePopup(LO.String("text_1_4_10"), this, "Map_1_4_MonsterMsg_1");
				}
			}
		}
		else if (_tag == "Map_1_4_MonsterMsg_1")
		{
			this.mPlayController.ShowCharacterMessagePopup(LO.String("text_1_4_11"), "ui_gameplay_demian1_upset", this, "Map_1_4_MonsterMsg_2");
		}
		else if (_tag == "Map_1_4_MonsterMsg_2")
		{
			this.mPlayController.ShowMessagePopup(LO.String("text_1_4_12"), this, "CreateMonster");
		}
		else if (_tag == "CreateMonster")
		{
			// End of the warning chain: the doll spawns at mMonsterStartTile rather than the
			// player's start tile.
			this.TilePassCreateMonsterFireDoll();
		}
		else if (_tag == "CharacterDie")
		{
			// Death runs in two steps: a centered message whose callback tag, CharacterDie_1,
			// triggers the actual CharacterDie call.
			this.mPlayController.ShowCenterMessageSingle(LO.String("text_1_7_3"), this, "CharacterDie_1", string.Empty);
		}
		else if (_tag == "CharacterDie_1")
		{
			this.mCharController.CharacterDie("Default", 0.5f);
		}
		else if (_tag == "Puzzle_Get")
		{
			// Hides every puzzle slot regardless of which use flags were set.
			for (int i = 0; i < this.mPuzzleObj.Count; i++)
			{
				this.mPuzzleObj[i].SetActive(false);
			}
		}
		else if (_tag == "RemoveDoneListener")
		{
			// Undoes the spawn methods' side effects: saving is allowed again and the footstep
			// loop stops; the whisper loop started on Priscilla's entry stops as well.
			this.mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
			csBGMManager.StopEffect("sound_0_100_whisper_loop");
			return;
		}
	}

	/// <summary>
	/// Respawn path used from CustomStart when the fire doll already exists in saved state: the
	/// doll appears on the player's start tile, and no doll is made once Map_3_Pyramid_State is
	/// "Y".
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
			// The prefab must carry csMonsterNav and csMonsterDirection; GetComponent returns null
			// otherwise and the following assignments throw.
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
			// Saving stays off while the doll is present until a RemoveDoneListener tag restores
			// it.
			this.mPlayController.mSaveState = false;
		}
	}

	/// <summary>
	/// First-time spawn reached from the warning chain. Unlike CreateMonsterFireDoll it has no
	/// pyramid check and uses the fixed tile. Writing the flag makes later entries to this map and
	/// map 1_5 respawn the doll.
	/// </summary>
	private void TilePassCreateMonsterFireDoll()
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
		this.mFireMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
		this.mFireMonsterObject.transform.parent = this.mPlayController.mMapContainer.transform;
		csMonsterNav monsterNav = this.mFireMonsterObject.GetComponent<csMonsterNav>();
		monsterNav.mTileController = base.gameObject.GetComponent<csTileController>();
		monsterNav.mStartPosition = this.mMonsterStartTile;
		this.mFireMonsterObject.transform.position = this.mMonsterStartTile.transform.position;
		csMonsterDirection monsterDirection = this.mFireMonsterObject.GetComponent<csMonsterDirection>();
		monsterDirection.mPlayerObject = playerObject;
		this.mInfoController.SetStringData("Create_Monster_FireMonster", "Y");
		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		this.mPlayController.mSaveState = false;
	}

	/// <summary>
	/// Priscilla's chasing doll reuses the same prefab but never writes Create_Monster_FireMonster.
	/// It sets mSpecailDie and hands this controller to the monster as mListener.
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
