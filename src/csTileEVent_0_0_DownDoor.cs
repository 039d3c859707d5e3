/*
 * Runs a three-step prompt when this tile is activated: "ACTION" shows a message, "Next" offers a
 * two-option choice, and "Next_1" reads the pick. Choosing the first option marks the tutorial as
 * passed and starts the named ending.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEVent_0_0_DownDoor : csEventObjectBase 
{
		//Overrides

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag,_info);
		
		if(_tag == "ACTION")
		{
			mPlayController.ShowMessagePopup(LO.String("text_0_0_17"),this,"Next");
		}
		else if (_tag == "Next")
		{
			List<string> texts = new List<string>();
			
			texts.Add(LO.SysString("sys_event_yes"));
			texts.Add(LO.SysString("sys_event_no"));
			
			
			mPlayController.ShowActionPopup(texts,this, "Next_1");
		}
		else if (_tag == "Next_1")
		{
			string result = _info["RESULT"];
			
			if(result == "0")
			{
				csPlayerSecure.GetInstance().SetString("TutorialSuccess","Y");
				
				
				mPlayController.mEndingController.Listener("PROLOGUE_DEMIAN",null);
			}
		}
	}
}
