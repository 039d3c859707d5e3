using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_6_ItemUse : csEventObjectBase 
{
	public string mUseItemKey = string.Empty;
	
	public string mGetItemKey = string.Empty;
	
	public string mFirMsg = string.Empty;
	
	public string mSecMsg = string.Empty;

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			if(mUseItemKey == "item_3_5_trowel")
			{
				csBGMManager.PlayEffect("sound_3_43_flower_wither");
			}

			if(mCharType == "Demian")
			{
				string getItem = mInfoController.GetStringData("Get_" + mGetItemKey);
				
				if(getItem != "Y")
				{
					mPlayController.ShowMessagePopup(LO.String(mFirMsg), this, "Not");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String(mSecMsg), this, "Not");
				}
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String(mSecMsg), this, "Not");
			}
		}
		else if(_tag == "ITEMUSE") 
		{
			string itemKey = _info["ITEM"];
			// The Get_ flag is not checked here, so using the item again repeats the exchange as
			// long as the player still has one.
			if( itemKey == mUseItemKey )
			{
				mInfoController.SubItemCount(mUseItemKey, "1");
				mInfoController.SetStringData("Use_" + mUseItemKey, "Y");
				mInfoController.AddItemCount(mGetItemKey, "1");
				mInfoController.SetStringData("Get_" + mGetItemKey, "Y");
			}
		}
	}
}
