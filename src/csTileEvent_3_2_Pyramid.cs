using UnityEngine;
using System.Collections.Generic;

using P31RestKit;
using MiniJSON;

public class csTileEvent_3_2_Pyramid : csEventObjectBase 
{
	public GameObject mShowObj = null;

	public string mMsg = string.Empty;

	public string mItemKey = string.Empty;

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_3_04_magic4");
			if(mCharType == "Demian")
			{
				string animationState = mInfoController.GetStringData("Map_3_3_Animation");
				
				if(animationState != "Y")
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_2_7"), this, "Not");
				}
				else
				{
					string useItem = mInfoController.GetStringData("Use_" + mItemKey);
					if(useItem != "Y")
					{
						mPlayController.ShowMessagePopup(LO.String(mMsg), this, "Not");
					}
					else
					{
						mPlayController.ShowMessagePopup(LO.String("text_3_2_14"), this, "Not");
					}
				}
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_2_14"), this, "Not");
			}
		}
		else if(_tag == "ITEMUSE")
		{
			// _info is expected to hold an "ITEM" entry; the dictionary indexer throws if the key
			// is missing.
			string itemKey = _info["ITEM"];
			if( itemKey == mItemKey )
			{
				csBGMManager.PlayEffect("sound_3_03_magic3");
				mShowObj.SetActive(true);
				mInfoController.SubItemCount(mItemKey, "1");
				mInfoController.SetStringData("Use_" + mItemKey, "Y");
			}
			
			// This runs even when a different item was used, so the three-piece check also happens
			// after a non-matching item.
			CheckItemKey();
		}
	}
	
	private void CheckItemKey()
	{
		string pyramidMsgState = mInfoController.GetStringData("PyramidMsgState");
		
		if(pyramidMsgState != "Y")
		{
			string useKingPiece = mInfoController.GetStringData("Use_item_3_5_king_piece");
			string useQueenPiece = mInfoController.GetStringData("Use_item_3_6_queen_piece");
			string useJackPiece = mInfoController.GetStringData("Use_item_3_1_jack_piece");
			
			if(useJackPiece == "Y" && useQueenPiece == "Y" && useKingPiece == "Y")
			{
				csBGMManager.PlayEffect("sound_0_17_door_lock_open");
				mPlayController.ShowMessagePopup(LO.SysString("sys_event_open2"), this, "Not");
				mInfoController.SetStringData("PyramidMsgState", "Y");
			}
		}
	}
}
