using UnityEngine;
using System.Collections.Generic;

using P31RestKit;
using MiniJSON;

public class csTileEvent_3_6_Trowel : csEventObjectBase 
{
	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			
			if(mCharType == "Demian")
			{
				// Once the trowel is taken, this branch has no else, so Demian gets no sound or
				// popup.
				string getTrowel = mInfoController.GetStringData("Get_item_3_5_trowel");
				
				if(getTrowel != "Y")
				{
					csBGMManager.PlayEffect("sound_3_102_3_drawer");
					mPlayController.ShowMessagePopup(LO.String("text_3_5_4"), this, "AskGet");
				}
			}
			else if(mCharType == "Priscilla")
			{
				csBGMManager.PlayEffect("sound_3_102_3_drawer");
				mPlayController.ShowMessagePopup(LO.String("text_3_5_5"), this, "Not");
			}
		}
		else if(_tag == "AskGet")
		{
			List<string> bList = new List<string>();
			bList.Add(LO.SysString("sys_event_item_get"));
			bList.Add(LO.SysString("sys_event_nothing"));
			
			mPlayController.ShowActionPopup(bList, this, "GetItem");
		}
		else if(_tag == "GetItem")
		{
			string result = _info["RESULT"];
			
			if(result == "0")
			{
				mInfoController.AddItemCount("item_3_5_trowel", "1");
				mInfoController.SetStringData("Get_item_3_5_trowel", "Y");
			}
		}
	}
}
