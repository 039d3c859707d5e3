/*
 * "Demian" only gets a message, chosen by the "Map_3_3_Animation" flag. Before holding
 * item_3_2_Key_U, "Priscilla" passes two choices in turn: AskCon then Con, and AskGet then
 * GetItem. Choice "0" at both adds the key and sets its Get flag; after that, an action shows
 * text_3_3_14.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_2_Bed : csEventObjectBase
{
	//==================================================================================
	public csTileEvent_3_2_Bed()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		
		if (_tag == "ACTION")
		{
			if(mCharType == "Demian")
			{
				string key = mInfoController.GetStringData("Map_3_3_Animation");
				if(key != "Y")
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_2_12") , this , "Not");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_3_6") , this , "Not");
				}
			}
			else if (mCharType == "Priscilla")
			{
				string key = mInfoController.GetStringData("Get_item_3_2_Key_U");
				if(key != "Y")
				{
					mPlayController.ShowMessagePopup(LO.SysString("sys_event_what") , this , "AskCon");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_3_14") , this , "Not");
				}
			}
		}
		else if (_tag == "AskCon")
		{
			List<string> con = new List<string>();
			con.Add(LO.SysString("sys_event_confirmation"));
			con.Add(LO.SysString("sys_event_nothing"));
			mPlayController.ShowActionPopup(con , this , "Con");
		}
		else if (_tag == "Con")
		{
			string result = _info["RESULT"];
			// Any choice other than "0" ends the sequence with no message, and the next action
			// starts again at the first prompt.
			if(result == "0")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_3_19") , this , "AskGet");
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
				mInfoController.AddItemCount("item_3_2_Key_U","1");
				mInfoController.SetStringData("Get_item_3_2_Key_U" , "Y");
			}
		}
	}
}
