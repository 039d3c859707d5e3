using UnityEngine;
using System.Collections.Generic;

using P31RestKit;
using MiniJSON;

public class csTileEvent_3_5_Joker : csEventObjectBase 
{

	public csItemHaveEvent mTile_3_7_Event = null;

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_1_33_Chest_of_drawers");
			if(mCharType == "Demian")
			{
				string getJoker = mInfoController.GetStringData("Get_item_3_5_joker");
				
				if(getJoker != "Y")
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_5_14"), this, "Not");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_5_15"), this, "Not");
				}
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_5_15"), this, "Not");
			}
		}
		else if(_tag == "ITEMUSE")
		{
			string itemKey = _info["ITEM"];
			if( itemKey == "item_3_5_diamond_key" )
			{
				mInfoController.SubItemCount("item_3_5_diamond_key", "1");
				mInfoController.SetStringData("Use_item_3_5_diamond_key", "Y");
				// The joker is recorded at the same moment the key is spent, so Demian's ACTION
				// text switches to text_3_5_15 whether or not the OpenDoor step runs.
				mInfoController.AddItemCount("item_3_5_joker", "1");
				mInfoController.SetStringData("Get_item_3_5_joker", "Y");

				List<string> bList = new List<string>();
				bList.Add(LO.String("text_3_5_25"));
				bList.Add(LO.SysString("sys_event_open2"));

				mPlayController.ShowUserMessagePopup(bList, this, "OpenDoor");
			}
		}
		else if(_tag == "OpenDoor")
		{
			mTile_3_7_Event.mEventState = "UNLOCK";
		}
	}
}
