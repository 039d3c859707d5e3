using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_3_Bed : csEventObjectBase
{
	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_1_69_bed");
			if(mCharType == "Demian")
			{
				string animationState = mInfoController.GetStringData("Map_3_3_Animation");
				
				if(animationState == "Y")
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_3_18"), this, "Not");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_3_6"), this, "Not");
				}
			}
			else if(mCharType == "Priscilla")
			{
				string getKeyE = mInfoController.GetStringData("Get_item_3_3_Key_E");
				
				if(getKeyE != "Y")
				{
					mPlayController.ShowMessagePopup(LO.SysString("sys_event_what"), this, "AskCon");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_3_14"), this, "Not");
				}
			}
		}
		else if(_tag == "AskCon")
		{
			List<string> bList = new List<string>();
			bList.Add(LO.SysString("sys_event_confirmation"));
			bList.Add(LO.SysString("sys_event_nothing"));
			
			mPlayController.ShowActionPopup(bList, this, "Con");
		}
		else if(_tag == "Con")
		{
			// RESULT holds the chosen entry's index as a string. "0" is the first entry added to
			// bList, the confirmation option; any other value ends the chain with no further
			// popup.
			string result = _info["RESULT"];
			if(result == "0")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_3_19"), this, "AskGet");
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
				// Setting Get_item_3_3_Key_E switches Priscilla's ACTION to text_3_3_14 on later
				// visits.
				mInfoController.AddItemCount("item_3_3_Key_E", "1");
				mInfoController.SetStringData("Get_item_3_3_Key_E", "Y");
			}
		}
	}
}
