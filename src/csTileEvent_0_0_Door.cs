/*
 * Handles the tutorial exit door. Until the exit key has been used, activating it shows a closed
 * message. Using that key adds "5" to the "CURRENT_PLAYER_ZEM" count, marks the tutorial as
 * passed, consumes the key, records its use and starts the named ending.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_0_0_Door : csEventObjectBase 
{
	//Overrides

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag,_info);
		
		if(_tag == "ACTION")
		{
			
			string Use_item_0_0_tutorial_exit_key = mInfoController.GetStringData("Use_item_0_0_tutorial_exit_key");
			
			// Once the use flag is "Y", activating the door does nothing.
			if(Use_item_0_0_tutorial_exit_key != "Y")
			{
				mPlayController.ShowMessagePopup(LO.SysString("sys_event_close1"),this,"Not");	
			}
		}
		
		
		else if (_tag == "ITEMUSE")
		{
			string type = _info["ITEM"];
			
			if(type == "item_0_0_tutorial_exit_key")
			{
				csCashItemInfoManager.GetInstance().AddItemCount("CURRENT_PLAYER_ZEM", "5");
				
				csPlayerSecure.GetInstance().SetString("TutorialSuccess","Y");
				mInfoController.SubItemCount("item_0_0_tutorial_exit_key","1");
				mInfoController.SetStringData("Use_item_0_0_tutorial_exit_key","Y");
				mPlayController.mEndingController.Listener("PROLOGUE_DEMIAN",null);
			}
		}
	}

}
