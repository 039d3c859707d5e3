using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_5_Blood : csEventObjectBase 
{
	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			if(mCharType == "Demian")
			{
				string animationState = mInfoController.GetStringData("Map_3_3_Animation");
				if(animationState != "Y")
				{
					// The same sound plays on every ACTION branch for both characters; only the
					// message and tag differ.
					csBGMManager.PlayEffect("sound_1_69_bed");
					mPlayController.ShowMessagePopup(LO.String("text_3_5_12"), this, "Not");
				}
				else
				{
					csBGMManager.PlayEffect("sound_1_69_bed");
					string getKingPiece = mInfoController.GetStringData("Get_item_3_5_king_piece");
					
					if(getKingPiece != "Y")
					{
						// text_3_5_22 hands off "AskCon", starting Demian's chain. Once
						// Get_item_3_5_king_piece is "Y", the "Not" tag is used instead.
						mPlayController.ShowMessagePopup(LO.String("text_3_5_22"), this, "AskCon");
					}
					else
					{
						mPlayController.ShowMessagePopup(LO.String("text_3_5_21"), this, "Not");
					}
				}
			}
			else if(mCharType == "Priscilla")
			{
				csBGMManager.PlayEffect("sound_1_69_bed");
				string getKeyS = mInfoController.GetStringData("Get_item_3_5_Key_S");
				
				if(getKeyS != "Y")
				{
					mPlayController.ShowMessagePopup(LO.SysString("sys_event_what"), this, "Pr_AskCon");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_5_24"), this, "Not");
				}
			}
		}
		else if(_tag == "AskCon")
		{
			List<string> bList = new List<string>();
			bList.Add(LO.SysString("sys_event_confirmation"));
			bList.Add(LO.SysString("sys_event_nothing"));
			
			mPlayController.ShowActionPopup(bList, this, "Confirmation");
		}
		else if(_tag == "Confirmation")
		{
			string result = _info["RESULT"];
			if(result == "0")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_5_23"), this, "AskGet");
			}
		}
		else if(_tag == "AskGet")
		{
			List<string> bList = new List<string>();
			bList.Add(LO.SysString("sys_event_item_get"));
			bList.Add(LO.SysString("sys_event_nothing"));
			
			mPlayController.ShowActionPopup(bList, this, "GetItem");
		}
		else if(_tag == "GetItem")
		{
			string result = _info["RESULT"];
			
			if(result == "0")
			{
				// For example, once the king piece is taken here, a later ACTION as Demian finds
				// Get_item_3_5_king_piece equal to "Y" and shows text_3_5_21.
				mInfoController.AddItemCount("item_3_5_king_piece", "1");
				mInfoController.SetStringData("Get_item_3_5_king_piece", "Y");
			}
		}
		else if(_tag == "Pr_AskCon")
		{
			List<string> bList = new List<string>();
			bList.Add(LO.SysString("sys_event_confirmation"));
			bList.Add(LO.SysString("sys_event_nothing"));

			mPlayController.ShowActionPopup(bList, this, "Pr_Confirmation");
		}
		else if(_tag == "Pr_Confirmation")
		{
			string result = _info["RESULT"];
			if(result == "0")
			{
				// Priscilla's confirmation reuses text_3_3_19, the same text the bed tile shows
				// before offering Key_E.
				mPlayController.ShowMessagePopup(LO.String("text_3_3_19"), this, "Pr_AskGet");
			}
		}
		else if(_tag == "Pr_AskGet")
		{
			List<string> bList = new List<string>();
			bList.Add(LO.SysString("sys_event_item_get"));
			bList.Add(LO.SysString("sys_event_nothing"));

			mPlayController.ShowActionPopup(bList, this, "Pr_GetItem");
		}
		else if(_tag == "Pr_GetItem")
		{
			string result = _info["RESULT"];
			
			if(result == "0")
			{
				mInfoController.AddItemCount("item_3_5_Key_S", "1");
				mInfoController.SetStringData("Get_item_3_5_Key_S", "Y");
			}
		}
	}
}
