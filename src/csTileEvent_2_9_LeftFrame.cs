/*
 * Offers the pen once. An action before "Get_item_2_9_pen" is "Y" shows text_2_9_1 and the
 * get-or-leave choice; choice "0" reveals mShowObj, adds the pen and sets the flag. Declining
 * keeps the offer open, and after pickup an action shows text_2_9_2. The score tile is where the
 * pen gets used.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_9_LeftFrame : csEventObjectBase
{
	public GameObject mShowObj;
	
	//==================================================================================
	public csTileEvent_2_9_LeftFrame()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			string key = mInfoController.GetStringData("Get_item_2_9_pen");
			
			if(key != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_9_1") , this , "AskGet");
			}
			else
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_9_2") , this , "Not");	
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
				mShowObj.SetActive(true);
				mInfoController.AddItemCount("item_2_9_pen" , "1");
				mInfoController.SetStringData("Get_item_2_9_pen" ,"Y");
			}
		}
	}
}
