using UnityEngine;
using System.Collections.Generic;

using P31RestKit;
using MiniJSON;

public class csTileEvent_3_5_Book : csEventObjectBase 
{
	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_1_75_book2");
			if(mCharType == "Demian")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_5_16"), this, "AskCon");
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_5_16"), this, "Not");
			}
		}
		else if(_tag == "AskCon")
		{
			List<string> bList = new List<string>();
			bList.Add(LO.SysString("sys_event_confirmation"));
			bList.Add(LO.SysString("sys_event_nothing"));
			
			mPlayController.ShowActionPopup(bList, this, "ShowMsg");
		}
		else if(_tag == "ShowMsg")
		{
			string result = _info["RESULT"];
			// Any other index, the nothing option, ends without a message.
			if(result == "0")
			{
				mPlayController.ShowCenterMessageSingle(LO.String("text_3_5_17"), this, "Not", string.Empty);
			}
		}
	}
}
