using UnityEngine;
using System.Collections.Generic;

using P31RestKit;
using MiniJSON;

public class csTileEvent_3_5_Mirror : csEventObjectBase 
{

	public GameObject mShowObj = null;
	
	public GameObject mHideObj = null;
	
	public csTileInfo mTile_4_4_Info = null;

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_3_43_flower_wither");
			if(mCharType == "Demian")
			{
				string getDiamondKeyTail = mInfoController.GetStringData("Get_item_3_5_diamond_key_tail");
				
				if(getDiamondKeyTail != "Y")
				{
					mPlayController.ShowCenterMessageSingle(LO.String("text_3_5_12"), this, "Not", string.Empty);
				}
				else
				{
					mPlayController.ShowCenterMessageSingle(LO.String("text_3_5_13"), this, "Not", string.Empty);
				}
			}
			else if(mCharType == "Priscilla")
			{
			}
		}
		else if(_tag == "ITEMUSE")
		{
			string itemKey = _info["ITEM"];
			if( itemKey == "item_3_5_club_key" )
			{
				mPlayController.EnableBlackCoverUnderUI(this, "Fade_Out");
				// The club key is exchanged for the diamond key tail here, before the fade steps,
				// so the inventory change does not depend on the chain finishing.
				mInfoController.SubItemCount("item_3_5_club_key", "1");
				mInfoController.AddItemCount("item_3_5_diamond_key_tail", "1");
				mInfoController.SetStringData("Get_item_3_5_diamond_key_tail", "Y");
			}
		}
		else if(_tag == "Fade_Out")
		{
			csBGMManager.PlayEffect("sound_2_83_breaking");
			mShowObj.SetActive(true);
			mHideObj.SetActive(false);
			mCharController.gameObject.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(4.0f, 5.0f), "UP", this, "MoveChar");
		}
		else if(_tag == "MoveChar")
		{
			mTile_4_4_Info.mEnableMove = false;
			mTile_4_4_Info.mHaveEvent = true;
			mInfoController.SetStringData("Map_3_5_Mirror_Event", "Y");
			mPlayController.DisableBlackCoverUnderUI(this, "Msg");
		}
		else if(_tag == "Msg")
		{
			mPlayController.ShowMessagePopup(LO.String("text_3_5_11"), this, "Not");
		}
	}
}
