using UnityEngine;
using System.Collections.Generic;

using P31RestKit;
using MiniJSON;

public class csTileEvent_3_6_Closet : csEventObjectBase 
{
	/// <summary>
	/// The counters live only on this component, not in mInfoController data, so they restart from
	/// zero when the object is recreated. Choosing "place" also zeroes both.
	/// </summary>
	private int mLeft = 0;
	private int mRight = 0;

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_1_66_wardrobe_close");
			if(mCharType == "Demian")
			{
				string getClubKey = mInfoController.GetStringData("Get_item_3_5_club_key");
				
				if(getClubKey != "Y")
				{
					string useHeartGear = mInfoController.GetStringData("Use_item_3_5_heart_gear");
					
					if(useHeartGear != "Y")
					{
						mPlayController.ShowMessagePopup(LO.String("text_3_5_9"), this, "Not");
					}
					else
					{
						Listener("SelectDirection", null);
					}
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_5_10"), this, "Not");
				}
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_5_10"), this, "Not");
			}
		}
		else if(_tag == "ITEMUSE")
		{
			string itemKey = _info["ITEM"];
			
			if( itemKey == "item_3_5_heart_gear" )
			{
				mInfoController.SubItemCount("item_3_5_heart_gear", "1");
				mInfoController.SetStringData("Use_item_3_5_heart_gear", "Y");
				Listener("SelectDirection", null);
			}
		}
		else if(_tag == "SelectDirection")
		{
			List<string> bList = new List<string>();
			bList.Add(LO.SysString("sys_event_right"));
			bList.Add(LO.SysString("sys_event_left"));
			bList.Add(LO.SysString("sys_event_place"));

			mPlayController.ShowActionPopup(bList, this, "RecodeRotation");
		}
		else if(_tag == "RecodeRotation")
		{
			string result = _info["RESULT"];
			
			if(result == "0") // Right
			{
				mRight++;
			}
			else if(result == "1") // Left
			{
				mLeft++;
			}
			else if(result == "2") // Replace
			{
				mRight = 0;
				mLeft = 0;
			}
			
			// For example, left three times gives mLeft = 3 and opens the closet. Left, right,
			// left, left leaves mRight = 1, so it never matches until place resets both counters.
			if(mRight == 0 && mLeft == 3)
			{
				mPlayController.ShowMessagePopup(LO.SysString("sys_event_open1"), this, "GetItem");
			}
		}
		else if(_tag == "GetItem")
		{
			mPlayController.ShowMessagePopup(LO.String("text_3_5_8"), this, "Not");
			mInfoController.AddItemCount("item_3_5_club_key", "1");
			mInfoController.SetStringData("Get_item_3_5_club_key", "Y");
		}
	}
}
