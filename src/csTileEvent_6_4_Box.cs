/*
 * Handles a locked box that holds two items. Before the box key is used, activating it plays a
 * lock sound and a locked message. Using the key plays an unlock sound, swaps the closed box
 * object for the open one, flags the key as used, consumes it and offers the contents. Accepting
 * grants the cure flower and a book piece and sets "Get_item_6_4_cure_flower", so once both flags
 * are "Y" activation shows nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_6_4_Box : csEventObjectBase 
{
	public GameObject mBoxObj;
	public GameObject mOpenBoxObj;

	//Overrides

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag,_info);
		
		if(_tag == "ACTION")
		{
			string Use_item_6_1_box_key = mInfoController.GetStringData("Use_item_6_1_box_key");
			
			if(Use_item_6_1_box_key != "Y")
			{
				csBGMManager.PlayEffect("sound_2_33_box_lock");
				mPlayController.ShowMessagePopup(LO.String("text_6_4_3"),this,"Not");	
			}
			else if (Use_item_6_1_box_key == "Y")
			{
				
				string Get_item_6_4_cure_flower = mInfoController.GetStringData("Get_item_6_4_cure_flower");
				// Declining the offer leaves the get flag unset, so later activations offer the
				// contents again.
				if(Get_item_6_4_cure_flower != "Y")
				{
					csBGMManager.PlayEffect("sound_2_33_box_lock");
					mPlayController.ShowMessagePopup(LO.String("text_6_4_4"),this,"AskGet");	
				}
			}
			
			
		}
		
		
		
		
		else if (_tag == "ITEMUSE")
		{
			string type = _info["ITEM"];
			
			if(type == "item_6_1_box_key")
			{
				csBGMManager.PlayEffect("sound_6_13_dymewiz_locking");
				mBoxObj.SetActive(false);
				mOpenBoxObj.SetActive(true);
				
				mPlayController.ShowMessagePopup(LO.String("text_6_4_4"),this,"AskGet");	
				mInfoController.SetStringData("Use_item_6_1_box_key","Y");
				mInfoController.SubItemCount("item_6_1_box_key","1");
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
			
			if(result == "0")
			{
				mInfoController.AddItemCount("item_6_4_cure_flower","1");
				mInfoController.AddItemCount("item_6_1_book_piece","1");
				mInfoController.SetStringData("Get_item_6_4_cure_flower","Y");
			}
		}
	}

}
