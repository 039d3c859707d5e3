/*
 * Shows a message when the door is acted on while "Get_item_2_8_score" is not yet "Y". Once the
 * score item is obtained, an action here does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_7_LeftDoor : csEventObjectBase
{
	//==================================================================================
	public csTileEvent_2_7_LeftDoor()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			string getKey = mInfoController.GetStringData("Get_item_2_8_score");
			if(getKey != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_1_15") , this , "Not");
			}
		}
	}
}
