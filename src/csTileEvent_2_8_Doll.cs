/*
 * A generic pickup for a doll part: mItemKey names the item and its "Get_" flag, and mFirstMsg is
 * the text shown before the offer. Until the item is taken, each action shows that text and the
 * get-or-leave choice, and choice "0" adds the item and sets the flag. Declining keeps the offer
 * open; after pickup, actions show a fixed message.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_8_Doll : csEventObjectBase
{
	public string mItemKey = string.Empty;
	public string mFirstMsg = string.Empty;
	
	//==================================================================================
	public csTileEvent_2_8_Doll()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			string key = mInfoController.GetStringData("Get_"+ mItemKey);
			
			if(key != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String(mFirstMsg) , this , "AskGet");
			}
			else
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_8_16") , this , "Not");
			}
		}
		else if (_tag == "AskGet")
		{
			List<string> selectMsgs = new List<string>();
			selectMsgs.Add(LO.SysString("sys_event_item_get"));
			selectMsgs.Add(LO.SysString("sys_event_nothing"));
			mPlayController.ShowActionPopup(selectMsgs , this , "GetItem");		
		}
		else if (_tag == "GetItem")
		{
			string result = _info["RESULT"];
			if(result == "0")
			{
				mInfoController.AddItemCount(mItemKey,"1");
				mInfoController.SetStringData("Get_"+ mItemKey , "Y");	
			}
		}
	}
}
