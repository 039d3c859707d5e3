/*
 * Guides the first tutorial pickup: activating shows a message, then a two-option choice. Picking
 * the first option hides the effect and grants the box key. It also sets "Tutorial_1" so later
 * activations are silent, moves the arrow marker to mArrowPos and shows two follow-up messages in
 * turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_0_0_Effect : csEventObjectBase 
{
	public GameObject mArrowObj;
	public GameObject mArrowPos;
	public GameObject mEffectObj;
	
	//Overrides

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag,_info);
		
		if(_tag == "ACTION")
		{
			string Tutorial_1 = mInfoController.GetStringData("Tutorial_1");
			
			if(Tutorial_1 != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String("text_0_0_11"),this,"Tu_2");
			}
		}
		else if (_tag == "Tu_2")
		{
			List<string> texts = new List<string>();
			
			texts.Add(LO.SysString("sys_event_item_get"));
			texts.Add(LO.SysString("sys_event_nothing"));
			
			
			mPlayController.ShowActionPopup(texts,this, "Tu_3");
		}
		else if (_tag == "Tu_3")
		{
			string result = _info["RESULT"];
			
			// Any other choice leaves "Tutorial_1" unset, so the prompt returns on the next
			// activation.
			if(result == "0")
			{
				mEffectObj.SetActive(false);
				mInfoController.AddItemCount("item_0_0_tutorial_box_key","1");
				mInfoController.SetStringData("Tutorial_1","Y");
				mPlayController.ShowMessagePopup(LO.String("text_0_0_4"),this,"Tu_4");
				mArrowObj.transform.position = mArrowPos.transform.position;
			}
		}
		
		else if (_tag == "Tu_4")
		{

			mPlayController.ShowMessagePopup(LO.String("text_0_0_5"),this,"Not");	
		}
		
	}

}
