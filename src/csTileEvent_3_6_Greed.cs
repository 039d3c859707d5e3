using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_6_Greed : csEventObjectBase
{
	public string mItemKey = string.Empty;
	
	public string mState = string.Empty;

	public string mMsgKey = string.Empty;

	public GameObject mShowObj = null;

	public csItemHaveEvent mTile_3_12_Event = null;

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_1_49_3door");
			if(mCharType == "Demian")
			{
				string useState = mInfoController.GetStringData("Use_" + mState);

				if(useState == "Y")
				{
					mPlayController.ShowMessagePopup(LO.String(mMsgKey), this, "Not");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_6_2"), this, "Not");
				}
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_6_10"), this, "Not");
			}
		}
		else if(_tag == "ITEMUSE") 
		{
			string itemKey = _info["ITEM"];
			if( itemKey == mItemKey )
			{
				// This Use_ check stops a second copy of the item from being consumed once the
				// slot is filled.
				string useState = mInfoController.GetStringData("Use_" + mState);

				if(useState != "Y")
				{
					csBGMManager.PlayEffect("sound_3_12_esperar_puzzle_piece");
					mShowObj.SetActive(true);
					mInfoController.SubItemCount(mItemKey, "1");
					mInfoController.SetStringData("Use_" + mState, "Y");
					CheckItemUse();
				}
			}
			else if(itemKey == "item_5_1_puzzle_G" || itemKey == "item_3_6_puzzle_R" || itemKey == "item_3_6_puzzle_E" || itemKey == "item_3_6_puzzle_D")
			{
				csBGMManager.PlayEffect("sound_0_33_UI_X");
				mPlayController.ShowMessagePopup(LO.String("text_3_6_11"), this, "Not");
			}
		}
		else if(_tag == "GetKnife")
		{
			mPlayController.ShowMessagePopup(LO.String("text_3_6_12"), this, "Not");
			mInfoController.AddItemCount("item_3_6_knife_2", "1");
			mInfoController.SetStringData("Get_item_3_6_knife_2", "Y");
		}
	}

	private void CheckItemUse()
	{
		// The door opens only when all five flags are "Y". In this class they are written only as
		// "Use_" + mState, so the slots' mState values are expected to be Item_1_G, Item_2_R,
		// Item_3_E, Item_4_E and Item_5_D.
		string useGreed = mInfoController.GetStringData("Use_Item_1_G");
		string useReason = mInfoController.GetStringData("Use_Item_2_R");
		string useExtinction = mInfoController.GetStringData("Use_Item_3_E");
		string useEvil = mInfoController.GetStringData("Use_Item_4_E");
		string useDeceit = mInfoController.GetStringData("Use_Item_5_D");

		if(useGreed == "Y" && useReason == "Y" && 
		   useExtinction == "Y" && useEvil == "Y" && 
		   useDeceit == "Y")
		{
			mPlayController.ShowMessagePopup(LO.SysString("sys_event_open2"), this, "GetKnife");
			mTile_3_12_Event.mEventState = "UNLOCK";
			mInfoController.SetStringData("Map_3_6_Center_Door_State", "Y");
		}
	}
}
