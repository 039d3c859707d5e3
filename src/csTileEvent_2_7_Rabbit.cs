/*
 * Builds the rabbit doll from three parts. Each use of the arm, leg or body consumes that part and
 * sets its Use flag. UseItemCheck then grants the doll once all three flags are "Y", and the grant
 * leads through Msg_1 and Msg to a door-open message.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_7_Rabbit : csEventObjectBase
{
	public GameObject mEmptyRabbit;
	
	//==================================================================================
	public csTileEvent_2_7_Rabbit()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);
		
		if (_tag == "ACTION")
		{
			string key = mInfoController.GetStringData("Get_item_2_10_doll_body");
			
			// There are three states. If the body is not found, the text is text_2_7_12. If the
			// body is found but the doll is not built, it is text_2_7_18. If the doll is built, it
			// is text_2_7_15, with a different sound.
			if(key != "Y")
			{
				csBGMManager.PlayEffect("sound_4_93_glass_tube");
				mPlayController.ShowMessagePopup(LO.String("text_2_7_12") , this , "Not");
			}
			else if(key == "Y")
			{
				string rab = mInfoController.GetStringData("Get_item_2_7_rabbit_doll");
				if(rab != "Y")
				{
					csBGMManager.PlayEffect("sound_4_93_glass_tube");
					mPlayController.ShowMessagePopup(LO.String("text_2_7_18") , this , "Not");
				}
				else
				{
					csBGMManager.PlayEffect("sound_2_31_glass_step");
					mPlayController.ShowMessagePopup(LO.String("text_2_7_15") , this , "Not");
				}
			}
		}
		else if (_tag == "ITEMUSE")
		{
			string itemKey = _info["ITEM"];
			if(itemKey == "item_2_8_doll_arm")
			{
				mInfoController.SubItemCount("item_2_8_doll_arm","1");
				mInfoController.SetStringData("Use_item_2_8_doll_arm","Y");
			}
			else if(itemKey == "item_2_8_doll_leg")
			{
				mInfoController.SubItemCount("item_2_8_doll_leg","1");
				mInfoController.SetStringData("Use_item_2_8_doll_leg","Y");
			}
			else if(itemKey == "item_2_10_doll_body")
			{
				mInfoController.SubItemCount("item_2_10_doll_body","1");
				mInfoController.SetStringData("Use_item_2_10_doll_body","Y");
			}
			
			// This runs after any item use, even one that matched no part, and simply checks the
			// current flags again.
			UseItemCheck();
		}
		else if (_tag == "Msg")
		{
			csBGMManager.PlayEffect("sound_0_17_door_lock_open");
			mPlayController.ShowMessagePopup(LO.SysString("sys_event_open2") , this , "Not");
		}
		else if (_tag == "Msg_1")
		{
			csBGMManager.PlayEffect("sound_2_09_door_kung");
			mPlayController.ShowCharacterMessagePopup(LO.String("text_2_7_16") , "ui_gameplay_priscilla2_smile" , this , "Msg");
		}
	}
	//==================================================================================
	private void UseItemCheck()
	{
		// Parts may be used in any order. After the arm and leg, the body flag is still empty, so
		// nothing happens; the third use completes the set. The Get flag check stops the doll
		// being granted twice.
		string rab = mInfoController.GetStringData("Get_item_2_7_rabbit_doll");
		
		if(rab != "Y")
		{	
			string arm = mInfoController.GetStringData("Use_item_2_8_doll_arm");
			string leg = mInfoController.GetStringData("Use_item_2_8_doll_leg");
			string body = mInfoController.GetStringData("Use_item_2_10_doll_body");

			if(arm == "Y" && leg == "Y" && body == "Y")
			{
				mEmptyRabbit.SetActive(true);
				mInfoController.AddItemCount("item_2_7_rabbit_doll","1");
				mInfoController.SetStringData("Get_item_2_7_rabbit_doll","Y");
				mPlayController.ShowMessagePopup(LO.String("text_2_7_14") , this , "Msg_1");
			}
		}
	}
}
