/*
 * Handles the apple on map 2-5. Until it is taken, an action offers it, and accepting adds a red
 * apple to the inventory, sets its Get_ flag and hides the apple object.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_5_Apple : csEventObjectBase
{
    public GameObject mAppleObj;

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);
		
		if (_tag == "ACTION")
        {
            string check_key = mInfoController.GetStringData("Get_item_2_5_red_apple");

            // Once the flag is set, the action is silent, with no sound or message.
            if (check_key != "Y")
            {
                csBGMManager.PlayEffect("sound_2_26_apple_flicking");

                mPlayController.ShowMessagePopup(LO.String("text_2_5_3"), this, "AskGet");
            }
		}
        else if (_tag == "AskGet")
        {
            List<string> _messageList = new List<string>();
            _messageList.Add(LO.SysString("sys_event_item_get"));
            _messageList.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(_messageList, this, "GetItem");
        }
        else if (_tag == "GetItem")
        {
            string result = _info["RESULT"];

            if (result == "0")
            {
                mInfoController.AddItemCount("item_2_5_red_apple", "1");
                mInfoController.SetStringData("Get_item_2_5_red_apple", "Y");
                // The red apple is the item the bird tile on map 2-3 accepts to break its floor.
                mAppleObj.SetActive(false);
            }
        }
	}
}
