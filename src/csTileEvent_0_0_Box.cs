/*
 * Handles the tutorial box. Activating it only shows a message. Using the box key consumes one
 * key, opens the box and queues "Tu_5", which hides the arrow, grants the exit key, records that
 * grant and plays a four-line dialogue.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_0_0_Box : csEventObjectBase 
{
	public GameObject mOpenObj;
	public GameObject mArrowObj;
	
		//Overrides

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag,_info);
		
		if(_tag == "ACTION")
		{
			mPlayController.ShowMessagePopup(LO.String("text_2_6_13"),this,"Not");	
		}
		
		else if (_tag == "ITEMUSE")
		{
			string type = _info["ITEM"];
			
			// Any other item used on this box is ignored, with no message.
			if(type == "item_0_0_tutorial_box_key")
			{
				mInfoController.SubItemCount("item_0_0_tutorial_box_key","1");
				mPlayController.ShowMessagePopup(LO.String("text_0_0_12"),this,"Tu_5");
				mOpenObj.SetActive(true);
				
			}
		}
		else if (_tag == "Tu_5")
		{
			mArrowObj.SetActive(false);
			mInfoController.AddItemCount("item_0_0_tutorial_exit_key","1");
			mInfoController.SetStringData("Get_item_0_0_tutorial_exit_key","Y");
			
			List<string> serifList = new List<string>();
			
			serifList.Add(LO.String("text_0_0_6"));
			serifList.Add(LO.String("text_0_0_7"));
			serifList.Add(LO.String("text_0_0_8"));
			serifList.Add(LO.String("text_0_0_9"));
			
			// The "Tu_7" branch below is empty, so the chain stops once this dialogue closes.
			mPlayController.ShowUserMessagePopup(serifList,this,"Tu_7");
		}
		
		else if (_tag == "Tu_6")
		{
		}
		
		else if (_tag == "Tu_7")
		{
		}
	}

}
