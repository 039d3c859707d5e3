using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_3_UpDoor : csEventObjectBase 
{

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			string animationState = mInfoController.GetStringData("Map_3_3_Animation");
			if(animationState != "Y")
			{
				mPlayController.ShowMessagePopup(LO.SysString("sys_event_close1"), this, "Not");
			}
			else
			{
				string secondAnimationState = mInfoController.GetStringData("Map_3_3_Animation_Second");
				
				if(secondAnimationState != "Y")
				{
					mPlayController.ShowCharacterMessagePopup(LO.String("text_3_3_12"), 
					                                          "ui_gameplay_demian1_hate", 
					                                          this, 
					                                          "Not");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.SysString("sys_event_close1"), this, "Not");
				}
			}
		}
		else if(_tag == "ITEMUSE") 
		{
			string itemKey = _info["ITEM"];
			if( itemKey == "item_3_2_scale_room_key" )
			{
				csBGMManager.PlayEffect("sound_0_17_door_lock_open");
				mInfoController.SubItemCount("item_3_2_scale_room_key", "1");
				mInfoController.SetStringData("Use_item_3_2_scale_room_key", "Y");
				// GetComponent returns null when the GameObject has no csItemHaveEvent, so this
				// line needs that component to sit beside this script.
				this.gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR";
			}
		}
	}
}
