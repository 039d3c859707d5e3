/*
 * A crack that holds one item, named per instance by mIteKey and tracked by the "Get_" + mIteKey
 * flag. Using the sledgehammer before pickup breaks the crack and offers the item. Accepting
 * reveals mShowObj, adds the item and, if mListener is assigned, sends it the "Whisper" tag. An
 * action only shows one of two messages, chosen by the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_7_Crack : csEventObjectBase
{
	public string mIteKey = string.Empty;
	public GameObject mShowObj;
	public csEventReceiver mListener;
	
	//==================================================================================
	public csTileEvent_2_7_Crack()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			string getKey = mInfoController.GetStringData("Get_" + mIteKey);
			if(getKey != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_8_13") , this , "Not");
			}
			else
			{
				mPlayController.ShowMessagePopup(LO.String("text_1_8_7") , this , "Not");
			}
		}
		else if (_tag == "ITEMUSE")
		{
			string itemKey = _info["ITEM"];
			if(itemKey == "item_3_7_sledgehammer")
			{
				// After pickup the hammer does nothing here, so the item cannot be granted twice.
				string getKey = mInfoController.GetStringData("Get_" + mIteKey);
				if(getKey != "Y")
				{
					csBGMManager.PlayEffect("sound_1_56_breaking_glass_2");
					mPlayController.ShowMessagePopup(LO.String("text_1_8_6") , this , "AskGet");
				}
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
				mInfoController.AddItemCount(mIteKey,"1");
				mInfoController.SetStringData("Get_" + mIteKey, "Y");
				
				// mListener is optional; if it is unset, the pickup still completes.
				if(mListener != null)
					mListener.Listener("Whisper");
			}
		}
	}
}
