/*
 * Activating this spot only plays a drip sound and a message. Using the glass bottle consumes it,
 * sets its use flag and shows a message. That message's "GetItem" step grants one
 * "item_6_5_blood_glass" and sets its get flag, with no choice offered.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_6_5_Blood : csEventObjectBase 
{
	//Overrides

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag,_info);
		
		if(_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_1_12_quistard_waterdrop");
			mPlayController.ShowMessagePopup(LO.String("text_6_5_2"),this,"Not");	
		}
		
		
		
		else if (_tag == "ITEMUSE")
		{
			string type = _info["ITEM"];
			
			// Any other item is ignored.
			if(type == "item_6_2_glass_bottle")
			{
				csBGMManager.PlayEffect("sound_6_10_bongmoth_blood_bottle2");
				mInfoController.SetStringData("Use_item_6_2_glass_bottle","Y");
				mInfoController.SubItemCount("item_6_2_glass_bottle","1");
				mPlayController.ShowMessagePopup(LO.String("text_6_5_3"),this,"GetItem");	
			}
		}
		
		
		else if (_tag == "GetItem")
		{
			mInfoController.AddItemCount("item_6_5_blood_glass","1");
			mInfoController.SetStringData("Get_item_6_5_blood_glass","Y");
		}
		
		
	}

}
