/*
 * Handles the bucket tile on map 2-4. Every action plays a wooden sound; Demian only gets a
 * message, and Priscilla is offered the bucket until she has taken it.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_4_Bucket : csEventObjectBase
{
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);
		
		if (_tag == "ACTION")
        {
            csBGMManager.PlayEffect("sound_2_20_yoyodaman234_wooden_panel");

			if(mCharType == "Demian")
			{
                mPlayController.ShowMessagePopup(LO.String("text_2_4_13"), this, "Not");
			}
			else if(mCharType == "Priscilla")
			{
                string check_key = mInfoController.GetStringData("Get_item_2_4_bucket");
                if (check_key != "Y")
                {
                    mPlayController.ShowMessagePopup(LO.String("text_2_4_16"), this, "AskGet");
                }
                else
                {
                    mPlayController.ShowMessagePopup(LO.String("text_2_4_13"), this, "Not");
                }
			}
		}
        else if (_tag == "AskGet")
        {
            List<string> _messageList = new List<string>();
            _messageList.Add(LO.SysString("sys_event_item_get"));
            _messageList.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(_messageList, this, "GetItem");
        }
        else if (_tag == "GetItem" && _info["RESULT"] == "0")
        {
            // The Get_ flag switches Priscilla's later actions to the plain message; the bird tile
            // on map 2-3 later takes this bucket.
            mInfoController.AddItemCount("item_2_4_bucket", "1");
            mInfoController.SetStringData("Get_item_2_4_bucket", "Y");

            csBGMManager.PlayEffect("sound_2_24_laugh_comic");
        }
	}
}
