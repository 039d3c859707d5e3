using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_3_Coin : csEventObjectBase 
{
	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_1_19_hintringer_kicking_a_stone");
			if(mCharType == "Demian")
			{
				string getCoin = mInfoController.GetStringData("Get_item_3_3_coin");
				
				if(getCoin != "Y")
				{
					mPlayController.ShowCenterMessageSingle(LO.String("text_3_3_3"), this, "What", string.Empty);
				}
				else
				{
					mPlayController.ShowCenterMessageSingle(LO.String("text_3_3_3"), this, "Not", string.Empty);
				}
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowCenterMessageSingle(LO.String("text_3_3_15"), this, "Not", string.Empty);
			}
		}
		else if(_tag == "What")
		{
			mPlayController.ShowMessagePopup(LO.String("text_3_3_4"), this, "AskGet");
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
			
			// Index "0" is the item-get entry, the first one added in AskGet. The other choice
			// leaves the coin to be offered again on the next visit.
			if(result == "0")
			{
				mInfoController.AddItemCount("item_3_3_coin", "1");
				mInfoController.SetStringData("Get_item_3_3_coin", "Y");
			}
		}
	}
}
