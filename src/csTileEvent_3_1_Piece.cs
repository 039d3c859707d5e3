/*
 * A one-time pickup with a confirmation. An action always offers the item, and choice "0" hides
 * mHideObj, adds item_3_1_jack_piece and sets its Get flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_1_Piece : csEventObjectBase
{
	public GameObject mHideObj;
	
	//==================================================================================
	public csTileEvent_3_1_Piece()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			mPlayController.ShowMessagePopup(LO.String("text_3_1_7"), this, "AskGet");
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
				mHideObj.SetActive(false);
				mInfoController.AddItemCount("item_3_1_jack_piece","1");
				mInfoController.SetStringData("Get_item_3_1_jack_piece" , "Y");
				// After the pickup, the tile's csTileInfo gets mEnableMove true and mHaveEvent
				// false. The object must carry a csTileInfo, or GetComponent returns null and this
				// access throws.
				gameObject.GetComponent<csTileInfo>().mEnableMove = true;
				gameObject.GetComponent<csTileInfo>().mHaveEvent = false;
			}
		}
	}
}
