/*
 * Gives the scale room key after the joker is used on the card. Using item_3_5_joker consumes it
 * and sets its Use flag. After a center message, the Broken step swaps mHideObj for mShowObj and
 * offers the key through AskCon and ConItem. Choice "0" adds the key and sets its Get flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_2_Card : csEventObjectBase
{
	public GameObject mShowObj;
	public GameObject mHideObj;
	
	//==================================================================================
	public csTileEvent_3_2_Card()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);
		
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_6_28_card");
			// For "Demian" the flags give three outcomes. If the joker is unused, the text is
			// text_3_2_3. If the joker is used but the key was declined, the key is offered again
			// through AskCon. If the key is taken, the text is text_3_2_4. "Priscilla" always sees
			// text_3_2_4.
			if(mCharType == "Demian")
			{
				string key = mInfoController.GetStringData("Use_item_3_5_joker");
				
				if(key != "Y")
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_2_3") , this , "Not");
				}
				else
				{
					string get = mInfoController.GetStringData("Get_item_3_2_scale_room_key");
					
					if(get != "Y")
					{
						mPlayController.ShowMessagePopup(LO.String("text_3_2_5") , this , "AskCon");
					}
					else
					{
						mPlayController.ShowMessagePopup(LO.String("text_3_2_4") , this , "Not");
					}
				}				
			}
			else if (mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_2_4") , this , "Not");
			}
		}
		else if (_tag == "ITEMUSE")
		{
			string itemKey = _info["ITEM"];
			// There is no character type check here, so either type can spend the joker.
			if(itemKey == "item_3_5_joker")
			{
				mInfoController.SubItemCount("item_3_5_joker" , "1");
				mInfoController.SetStringData("Use_item_3_5_joker" , "Y");
				mPlayController.ShowCenterMessageSingle(LO.String("text_3_2_2") , this , "Broken"); 
			}
		}
		else if (_tag == "Broken")
		{
			csBGMManager.PlayEffect("sound_1_35_wood_toy_ca_2");
			
			mShowObj.SetActive(true);
			mHideObj.SetActive(false);
			mPlayController.ShowMessagePopup(LO.String("text_3_2_5") , this , "AskCon");
		}
		else if (_tag == "AskCon")
		{
			List<string> con = new List<string>();
			con.Add(LO.SysString("sys_event_confirmation"));
			con.Add(LO.SysString("sys_event_nothing"));
			mPlayController.ShowActionPopup(con , this , "ConItem");
		}
		else if (_tag == "ConItem")
		{
			string result = _info["RESULT"];
			if(result == "0")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_2_6") , this , "Not");
				mInfoController.AddItemCount("item_3_2_scale_room_key","1");
				mInfoController.SetStringData("Get_item_3_2_scale_room_key" , "Y");
			}
		}
	}
}
