using UnityEngine;
using System;
using System.Collections.Generic;

public class csTileMap_1_4_Controller : csEventTileMapBase
{
	public GameObject mMonsterStartTile;
	public GameObject mFireMonsterObject;
	public List<GameObject> mPuzzleObj = new List<GameObject>();
	public GameObject mTeaSetObj;
	public GameObject mTeaSetHideObj;

	private GameObject mDollMonsterObj;

	public override void CustomStart()
	{
		if (this.mCharType == "Demian")
		{
			string stringData = this.mInfoController.GetStringData("Get_item_1_4_puzzle1");
			string stringData2 = this.mInfoController.GetStringData("Create_Monster_FireMonster");
			string stringData3 = this.mInfoController.GetStringData("Use_item_1_4_puzzle1");
			string stringData4 = this.mInfoController.GetStringData("Use_item_1_5_puzzle2");
			string stringData5 = this.mInfoController.GetStringData("Use_item_1_1_puzzle3");
			string stringData6 = this.mInfoController.GetStringData("Map_1_4_Puzzle_Pyramid_Item_Get");
			csBGMManager.PlayBGM("BGS_floor1_staticpony1_dmmmmdmddmmm");
			if (stringData6 != "Y")
			{
				if (stringData3 == "Y")
				{
					this.mPuzzleObj[0].SetActive(true);
				}
				if (stringData4 == "Y")
				{
					this.mPuzzleObj[1].SetActive(true);
				}
				if (stringData5 == "Y")
				{
					this.mPuzzleObj[2].SetActive(true);
				}
			}
			string stringData7 = this.mInfoController.GetStringData("Map_3_Pyramid_State");
			if (stringData7 == "Y")
			{
				string stringData8 = this.mInfoController.GetStringData("Map_1_4_Pyramid_Msg");
				if (stringData8 != "Y")
				{
					this.mPlayController.ShowCenterMessageSingle(LO.String("text_1_4_14"), this, "Not", string.Empty);
					this.mInfoController.SetStringData("Map_1_4_Pyramid_Msg", "Y");
				}
			}
			if (stringData2 == "Y")
			{
				base.Invoke("CreateMonsterFireDoll", 1f);
			}
			if (stringData == "Y")
			{
				this.mTeaSetHideObj.SetActive(false);
				this.mTeaSetObj.SetActive(true);
			}
		}
		else if (this.mCharType == "Priscilla")
		{
			csBGMManager.PlayBGM("BGM_floor_1");
			string stringData9 = this.mInfoController.GetStringData("Map_1_7_Pr_Tile_Event_2");
			if (stringData9 == "Y")
			{
				string stringData10 = this.mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
				if (stringData10 != "Y")
				{
					base.Invoke("CreateMonsterDoll", 1f);
				}
			}
		}
	}

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);
		if (_tag == "Map_1_4_Start")
		{
			if (this.mCharType == "Demian")
			{
				string stringData = this.mInfoController.GetStringData("Get_item_1_5_2floor_key");
				if (stringData == "Y")
				{
					string stringData2 = this.mInfoController.GetStringData("Create_Monster_FireMonster");
					if (stringData2 != "Y")
					{
						string stringData3 = this.mInfoController.GetStringData("Map_1_4_ShakeScreen");
						if (stringData3 != "Y")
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
				string stringData4 = this.mInfoController.GetStringData("Priscilla_Map_1_4_Anim");
				if (stringData4 != "Y")
				{
					string stringData5 = this.mInfoController.GetStringData("Get_item_1_2_rusty_sword");
					string stringData6 = this.mInfoController.GetStringData("Get_item_1_4_flower_seed");
					if (stringData5 == "Y" && stringData6 == "Y")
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
			string stringData7 = this.mInfoController.GetStringData("Get_item_1_5_2floor_key");
			if (stringData7 == "Y")
			{
				string stringData8 = this.mInfoController.GetStringData("Create_Monster_FireMonster");
				if (stringData8 != "Y")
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
			this.TilePassCreateMonsterFireDoll();
		}
		else if (_tag == "CharacterDie")
		{
			this.mPlayController.ShowCenterMessageSingle(LO.String("text_1_7_3"), this, "CharacterDie_1", string.Empty);
		}
		else if (_tag == "CharacterDie_1")
		{
			this.mCharController.CharacterDie("Default", 0.5f);
		}
		else if (_tag == "Puzzle_Get")
		{
			for (int i = 0; i < this.mPuzzleObj.Count; i++)
			{
				this.mPuzzleObj[i].SetActive(false);
			}
		}
		else if (_tag == "RemoveDoneListener")
		{
			this.mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
			csBGMManager.StopEffect("sound_0_100_whisper_loop");
			return;
		}
	}

	private void CreateMonsterFireDoll()
	{
		string stringData = this.mInfoController.GetStringData("Map_3_Pyramid_State");
		if (stringData != "Y")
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
			GameObject mPlayerStartTile = this.mCharController.mPlayerStartTile;
			this.mFireMonsterObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
			this.mFireMonsterObject.transform.parent = this.mPlayController.mMapContainer.transform;
			csCharacterController component = playerObject.GetComponent<csCharacterController>();
			csMonsterNav component2 = this.mFireMonsterObject.GetComponent<csMonsterNav>();
			component2.mTileController = base.gameObject.GetComponent<csTileController>();
			component2.mStartPosition = mPlayerStartTile;
			this.mFireMonsterObject.transform.position = component2.mStartPosition.transform.position;
			csMonsterDirection component3 = this.mFireMonsterObject.GetComponent<csMonsterDirection>();
			component3.mPlayerObject = playerObject;
			this.mInfoController.SetStringData("Create_Monster_FireMonster", "Y");
			csBGMManager.PlayBGM("BGM_monster");
			csBGMManager.PlayEffect("sound_1_16_footstep");
			this.mPlayController.mSaveState = false;
		}
	}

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
		csCharacterController component = playerObject.GetComponent<csCharacterController>();
		csMonsterNav component2 = this.mFireMonsterObject.GetComponent<csMonsterNav>();
		component2.mTileController = base.gameObject.GetComponent<csTileController>();
		component2.mStartPosition = this.mMonsterStartTile;
		this.mFireMonsterObject.transform.position = this.mMonsterStartTile.transform.position;
		csMonsterDirection component3 = this.mFireMonsterObject.GetComponent<csMonsterDirection>();
		component3.mPlayerObject = playerObject;
		this.mInfoController.SetStringData("Create_Monster_FireMonster", "Y");
		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		this.mPlayController.mSaveState = false;
	}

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
		GameObject mPlayerStartTile = this.mCharController.mPlayerStartTile;
		this.mDollMonsterObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
		this.mDollMonsterObj.transform.parent = this.mPlayController.mMapContainer.transform;
		csCharacterController component = playerObject.GetComponent<csCharacterController>();
		csMonsterNav component2 = this.mDollMonsterObj.GetComponent<csMonsterNav>();
		component2.mTileController = base.gameObject.GetComponent<csTileController>();
		component2.mStartPosition = mPlayerStartTile;
		this.mDollMonsterObj.transform.position = component2.mStartPosition.transform.position;
		csMonsterDirection component3 = this.mDollMonsterObj.GetComponent<csMonsterDirection>();
		component3.mPlayerObject = playerObject;
		component3.mSpecailDie = true;
		component3.mListener = this;
		csBGMManager.PlayBGM("BGM_monster");
		csBGMManager.PlayEffect("sound_1_16_footstep");
		this.mPlayController.mSaveState = false;
	}
}
