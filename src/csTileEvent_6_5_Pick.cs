/*
 * Offers a pickup once. Activating before "Get_item_6_5_pick" is "Y" shows a message and then a
 * two-option choice. Taking the first option hides mPickObj, adds one pick and sets the flag, so
 * further activations do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_6_5_Pick : csEventObjectBase 
{
	public GameObject mPickObj;

	//Overrides

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag,_info);
		
		if(_tag == "ACTION")
		{
			
			string Get_item_6_5_pick = mInfoController.GetStringData("Get_item_6_5_pick");
			if(Get_item_6_5_pick != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String("text_6_5_1"),this,"AskGet");	
			}
		}
		
		
		else if (_tag == "AskGet")
		{
			List<string> texts = new List<string>();
			
			texts.Add(LO.SysString("sys_event_item_get"));
			texts.Add(LO.SysString("sys_event_nothing"));
			
			
			mPlayController.ShowActionPopup(texts,this, "GetItem");
		}
		else if (_tag == "GetItem")
		{
			string result = _info["RESULT"];
			
			// Declining changes nothing, so the offer repeats on the next activation.
			if(result == "0")
			{
				mPickObj.SetActive(false);
				mInfoController.AddItemCount("item_6_5_pick","1");
				mInfoController.SetStringData("Get_item_6_5_pick","Y");
			}
		}
		
	}

}
