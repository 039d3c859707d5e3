/*
 * Sets up map 1_6 from saved flags (door events, frames, blood and doll props, blocked tiles) and,
 * for Priscilla, stages a scripted doll scene. Once the corridor key is taken and the scene has
 * not played, EventCreateMonsterDoll builds a script-driven doll and opens a popup chain. That
 * chain runs Map_1_6_Doll_Anim → _2 … _12 → MonMove → MonsterMoveOk, and MonsterMoveOk starts a
 * timer whose CharDie callback kills the character. A chasing doll may also spawn one second after
 * entry. Both doll paths share the public mDollMonsterObj, so whichever sets it first blocks the
 * other.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csTileMap_1_6_Controller : csEventTileMapBase
{
	public GameObject mDollStartPos;
	public GameObject mDollMonsterObj;
	public GameObject mDollFirstMoveObj;
	public GameObject mOnFrameObj;
	public GameObject mUnderFrameObj;
	public csTileInfo mTile_5_10_Info;
	public GameObject mHolyObj;
	public GameObject mBloodObj;
	public GameObject mDollObj;
	public csItemHaveEvent mTile_11_20_Event;
	public csItemHaveEvent mTile_9_0_Event;
	public csItemHaveEvent mTile_3_17_Event;
	public csTileInfo mTile_4_15_Info;

	private GameObject mDoll_MonsterObj;

	public override void CustomStart()
	{
		string getCorridorKey = this.mInfoController.GetStringData("Get_item_1_10_1floor_corridor_key");
		string getWhiteRose = this.mInfoController.GetStringData("Get_item_1_6_white_rose");
		string useDoll = this.mInfoController.GetStringData("Use_item_1_1_doll");
		string useCorridorKey = this.mInfoController.GetStringData("Use_item_1_10_1floor_corridor_key");
		csBGMManager.PlayBGM("BGM_floor_1");
		// Once the corridor key has been used, tile 3_17 behaves as a door.
		if (useCorridorKey == "Y")
		{
			this.mTile_3_17_Event.mEventType = "DOOR";
		}
		if (getWhiteRose == "Y")
		{
			this.mHolyObj.SetActive(false);
			this.mBloodObj.SetActive(true);
		}
		// A used doll moves to the lower frame and blocks tile 5_10, which then carries an event.
		// The doll prop stays visible only until the corridor key is used.
		if (useDoll == "Y")
		{
			if (useCorridorKey != "Y")
			{
				this.mDollObj.SetActive(true);
			}
			this.mOnFrameObj.SetActive(false);
			this.mUnderFrameObj.SetActive(true);
			this.mTile_5_10_Info.mEnableMove = false;
			this.mTile_5_10_Info.mHaveEvent = true;
		}
		// With the corridor key taken and the scene unplayed, tile 4_15 loses its event, the scene
		// starts, and doors 9_0 and 11_20 lock. The locks are set even when EventCreateMonsterDoll
		// returns early because the character is not Priscilla.
		if (getCorridorKey == "Y")
		{
			string dollAnim = this.mInfoController.GetStringData("Map_1_6_Doll_Anim");
			if (dollAnim != "Y")
			{
				this.mTile_4_15_Info.mHaveEvent = false;
				this.EventCreateMonsterDoll();
				this.mTile_9_0_Event.mEventType = "DOOR";
				this.mTile_9_0_Event.mEventState = "LOCK";
				this.mTile_11_20_Event.mEventState = "LOCK";
			}
			else
			{
				// After the scene has played, 9_0 is only marked as a door; its lock state is left
				// untouched.
				this.mTile_9_0_Event.mEventType = "DOOR";
			}
		}
		else
		{
			// Without the corridor key, tile 9_0 becomes a door only once the dining room key has
			// been used.
			string useDiningRoomKey = this.mInfoController.GetStringData("Use_item_1_6_dining_room_key");
			if (useDiningRoomKey == "Y")
			{
				this.mTile_9_0_Event.mEventType = "DOOR";
			}
		}
		// CreateMonsterDoll returns when mDollMonsterObj is already set, so a scripted doll
		// created above prevents this chasing doll from spawning on the same entry.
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

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);
		if (_tag == "Map_1_6_Doll_Anim")
		{
			// Re-checks both flags so the tag cannot replay the scene after it has finished.
			string getCorridorKey = this.mInfoController.GetStringData("Get_item_1_10_1floor_corridor_key");
			if (getCorridorKey == "Y")
			{
				string dollAnim = this.mInfoController.GetStringData("Map_1_6_Doll_Anim");
				if (dollAnim != "Y")
				{
					this.mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_q2"), "ui_gameplay_priscilla2_basic", this, "Map_1_6_Doll_Anim_2");
				}
			}
		}
		else if (_tag == "MonMove")
		{
			this.mPlayController.HideKeyPad();
			// The keypad is hidden while the doll walks to (2, 4) facing UP; MonsterMoveOk is the
			// completion callback.
			this.mDollMonsterObj.gameObject.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(2f, 4f), "UP", this, "MonsterMoveOk");
		}
		else if (_tag == "MonsterMoveOk")
		{
			this.mPlayController.SettingEnableKeyPad(true);
			this.mPlayController.ShowKeyPad();
			// Control returns with a timer of 10 whose callback, CharDie, shakes the screen and
			// kills the character.
			this.mPlayController.ShowTimerUI(10, this, "CharDie");
		}
		else if (_tag == "CharDie")
		{
			this.mPlayController.ShakeScreen(false);
			this.mCharController.CharacterDie("Default", 0.5f);
		}
		else if (_tag == "CharacterDie")
		{
			this.mPlayController.ShowCenterMessageSingle(LO.String("text_1_7_3"), this, "CharacterDie_1", string.Empty);
		}
		else if (_tag == "CharacterDie_1")
		{
			this.mCharController.CharacterDie("Default", 0.5f);
		}
		else if (_tag == "Map_1_6_Doll_Anim_2")
		{
			csBGMManager.PlayEffect("sound_1_52_baby_happy2");
			this.mPlayController.ShowMessagePopup(LO.String("text_1_6_7"), this, "Map_1_6_Doll_Anim_3");
		}
		else if (_tag == "Map_1_6_Doll_Anim_3")
		{
			this.mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c1"), "ui_gameplay_priscilla2_basic", this, "Map_1_6_Doll_Anim_4");
		}
		else if (_tag == "Map_1_6_Doll_Anim_4")
		{
			this.mPlayController.ShowMessagePopup(LO.String("text_1_6_8"), this, "Map_1_6_Doll_Anim_5");
		}
		else if (_tag == "Map_1_6_Doll_Anim_5")
		{
			this.mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c2"), "ui_gameplay_priscilla2_sigh", this, "Map_1_6_Doll_Anim_6");
		}
		else if (_tag == "Map_1_6_Doll_Anim_6")
		{
			this.mPlayController.ShowCharacterMessagePopup(LO.String("text_1_6_9"), "ui_gameplay_priscilla2_basic", this, "Map_1_6_Doll_Anim_7");
		}
		else if (_tag == "Map_1_6_Doll_Anim_7")
		{
			this.mPlayController.ShowMessagePopup(LO.String("text_1_6_10"), this, "Map_1_6_Doll_Anim_8");
		}
		else if (_tag == "Map_1_6_Doll_Anim_8")
		{
			this.mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c1"), "ui_gameplay_priscilla2_basic", this, "Map_1_6_Doll_Anim_9");
		}
		else if (_tag == "Map_1_6_Doll_Anim_9")
		{
			this.mPlayController.ShowCharacterMessagePopup(LO.String("text_1_6_11"), "ui_gameplay_priscilla2_basic", this, "Map_1_6_Doll_Anim_10");
		}
		else if (_tag == "Map_1_6_Doll_Anim_10")
		{
			this.mPlayController.ShowMessagePopup(LO.String("text_1_6_12"), this, "Map_1_6_Doll_Anim_11");
		}
		else if (_tag == "Map_1_6_Doll_Anim_11")
		{
			this.mPlayController.ShowCharacterMessagePopup(LO.String("text_1_6_13"), "ui_gameplay_priscilla2_basic", this, "Map_1_6_Doll_Anim_12");
		}
		else if (_tag == "Map_1_6_Doll_Anim_12")
		{
			this.mPlayController.ShowMessagePopup(LO.String("text_1_6_14"), this, "MonMove");
			// The flag is written as the last popup opens, before the doll moves, so leaving
			// mid-move does not replay the scene on the next entry.
			this.mInfoController.SetStringData("Map_1_6_Doll_Anim", "Y");
		}
		else if (_tag == "RemoveDoneListener")
		{
			this.mPlayController.mSaveState = true;
			csBGMManager.StopEffect("sound_1_16_footstep");
			return;
		}
	}

	/// <summary>
	/// Builds the scene doll from the chasing prefab but disables csMonsterNav and
	/// csMonsterDirection and enables csCharacterNav, so it moves only when scripted. The static
	/// doll prop is hidden in its place. It then opens the first popup and disables the keypad,
	/// which MonsterMoveOk turns back on.
	/// </summary>
	private void EventCreateMonsterDoll()
	{
		if (this.mCharType != "Priscilla")
		{
			return;
		}
		if (this.mDollMonsterObj != null)
		{
			return;
		}
		this.mDollObj.SetActive(false);
		this.mDollMonsterObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianSmallDollBase");
		this.mDollMonsterObj.transform.parent = this.mPlayController.mMapContainer.transform;
		csMonsterNav monsterNav = this.mDollMonsterObj.GetComponent<csMonsterNav>();
		monsterNav.enabled = false;
		csMonsterDirection monsterDirection = this.mDollMonsterObj.GetComponent<csMonsterDirection>();
		monsterDirection.enabled = false;
		csCharacterNav characterNav = this.mDollMonsterObj.GetComponent<csCharacterNav>();
		characterNav.enabled = true;
		characterNav.mTileController = base.gameObject.GetComponent<csTileController>();
		characterNav.mStartPosition = this.mDollStartPos;
		this.mDollMonsterObj.transform.position = this.mDollStartPos.transform.position;
		characterNav.mPlayerController = this.mDollMonsterObj.GetComponentInChildren<csCharacterController>();
		characterNav.SetCharAnimState("LEFT_idle");
		this.Listener("Map_1_6_Doll_Anim", null);
		this.mPlayController.SettingEnableKeyPad(false);
	}

	/// <summary>
	/// Chasing doll for Priscilla: monsterNav is enabled explicitly because EventCreateMonsterDoll
	/// disables that component on the same prefab. This path plays no footstep effect, while
	/// RemoveDoneListener still stops one.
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
		monsterNav.enabled = true;
		monsterNav.mStartPosition = playerStartTile;
		this.mDollMonsterObj.transform.position = monsterNav.mStartPosition.transform.position;
		csMonsterDirection monsterDirection = this.mDollMonsterObj.GetComponent<csMonsterDirection>();
		monsterDirection.mPlayerObject = playerObject;
		monsterDirection.mSpecailDie = true;
		monsterDirection.mListener = this;
		csBGMManager.PlayBGM("BGM_monster");
		this.mPlayController.mSaveState = false;
	}
}
