/*
 * Runs the bat tile as a chain of tagged steps in Listener: each step shows a popup or a timer and
 * passes it the tag of the next branch. When the "Priscilla" type uses the shot sword, the chain
 * consumes the sword, grants the bat eye, spends the watch, starts a five-unit timer and finally
 * calls mCharDie.CharDie.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_6_Bat : csEventObjectBase
{
	public csEvent_2_6_CharMoveSpeed mCharDie;
	
	//==================================================================================
	public csTileEvent_2_6_Bat()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			
		}
		else if (_tag == "ITEMUSE")
		{
			if(mCharType == "Priscilla")
			{
				// Item-use calls must put "ITEM" in _info; if the key is missing, the lookup
				// throws.
				string itemKey = _info["ITEM"];
				if(itemKey == "item_2_10_shot_sword")
				{
					csBGMManager.PlayEffect("sound_2_45_strike");
					mInfoController.SubItemCount("item_2_10_shot_sword","1");
					
					mPlayController.ShowCenterMessageSingle(LO.String("text_2_6_15") , this , "NextMsg");
				}
			}
		}
		else if (_tag == "NextMsg")
		{
			mPlayController.ShowMessagePopup(LO.String("text_2_6_16") , this , "NextMsg_1");
			mInfoController.AddItemCount("item_2_6_bat_eye" , "1");
			mInfoController.SetStringData("Get_item_2_6_bat_eye" , "Y");
		}
		else if (_tag == "NextMsg_1")
		{
			csBGMManager.PlayEffect("sound_2_30_crack");
			mPlayController.ShowMessagePopup(LO.String("text_2_6_17") , this , "Not");
			mInfoController.SubItemCount("item_2_10_watch" , "1");
			mInfoController.SetStringData("Use_item_2_10_watch" , "Y");
			// The timer is given the "CharDie" tag, and that branch hides the keypad before the
			// death call.
			mPlayController.ShowTimerUI(5 , this , "CharDie");
		}
		else if (_tag == "CharDie")
		{
			mPlayController.HideKeyPad();
			mCharDie.CharDie();
		}
	}
}
