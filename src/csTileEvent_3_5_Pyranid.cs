using UnityEngine;
using System.Collections.Generic;

using P31RestKit;
using MiniJSON;

public class csTileEvent_3_5_Pyranid : csEventObjectBase 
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
					string useQueenPiece = mInfoController.GetStringData("Use_item_3_6_queen_piece");
					if(useQueenPiece != "Y")
					{
						mPlayController.ShowMessagePopup(LO.String("text_3_5_19"), this, "Not");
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
			// Other items fall through with no effect.
			if( itemKey == "item_3_6_queen_piece" )
			{
				mShowObj.SetActive(true);
				mInfoController.SubItemCount("item_3_6_queen_piece", "1");
				mInfoController.SetStringData("Use_item_3_6_queen_piece", "Y");
			}
		}
	}
}
