/*
 * Using the pen (from the left frame) swaps mHideObj for mShowObj, consumes the pen and grants
 * item_2_8_score. An action shows one of two messages, chosen by the score's Get flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_8_Score : csEventObjectBase
{
	public csItemHaveEvent mTile_8_11_Event;
	public GameObject mShowObj;
	public GameObject mHideObj;
	
	//==================================================================================
	public csTileEvent_2_8_Score()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{		
			csBGMManager.PlayEffect("sound_1_77_book4");
			string key = mInfoController.GetStringData("Get_item_2_8_score");
			if(key != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_8_11") , this , "Not");
			}
			else
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_8_17") , this , "Not");
			}
		}
		else if (_tag == "ITEMUSE")
		{
			string itemKey = _info["ITEM"];
			if(itemKey == "item_2_9_pen")
			{
				csBGMManager.PlayEffect("sound_2_57_Pen_Writing");
				mHideObj.SetActive(false);
				mShowObj.SetActive(true);
				mInfoController.SubItemCount("item_2_9_pen","1");
				// The item and its flag are recorded in this same call, before the DoorOpen step
				// runs. The door held in mTile_8_11_Event is unlocked only when DoorOpen is
				// reached.
				mPlayController.ShowMessagePopup(LO.String("text_2_8_12") , this , "DoorOpen");
				mInfoController.AddItemCount("item_2_8_score" , "1");
				mInfoController.SetStringData("Get_item_2_8_score" , "Y");
			}
		}
		else if (_tag == "DoorOpen")
		{
			csBGMManager.PlayEffect("sound_0_17_door_lock_open");
			mPlayController.ShowMessagePopup(LO.SysString("sys_event_open2") , this , "Not");
			mTile_8_11_Event.mEventState = "UNLOCK";
		}
	}
}
