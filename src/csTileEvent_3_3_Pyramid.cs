using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_3_Pyramid : csEventObjectBase 
{
	public GameObject mShowObj = null;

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
					mPlayController.ShowMessagePopup(LO.String("text_3_2_7"), this, "Not");
				}
				else
				{
					string useKingPiece = mInfoController.GetStringData("Use_item_3_5_king_piece");
					if(useKingPiece != "Y")
					{
						mPlayController.ShowMessagePopup(LO.String("text_3_3_13"), this, "Not");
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
			string itemKey = _info["ITEM"];
			// The item key is fixed here, and any other item falls through with no effect or
			// message.
			if( itemKey == "item_3_5_king_piece" )
			{
				mShowObj.SetActive(true);
				mInfoController.SubItemCount("item_3_5_king_piece", "1");
				mInfoController.SetStringData("Use_item_3_5_king_piece", "Y");
				mPlayController.ShowMessagePopup(LO.SysString("sys_event_open2"), this, "Not");
			}
		}
	}
}
