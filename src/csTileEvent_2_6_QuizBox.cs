/*
 * One of several boxes opened with the same room key, and mState picks the outcome. "OK" grants
 * the third-floor key; any other value reveals mShowObj and kills the character through
 * mCharDieCom. mMsgKey sets the text "Demian" sees on action, and only "Demian" can use the key.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_6_QuizBox : csEventObjectBase
{
	/// <summary>
	/// Set per instance; an empty value or anything other than "OK" makes this box lethal.
	/// </summary>
	public string mState = string.Empty;
	public string mMsgKey = string.Empty;
	
	public csEvent_2_6_CharMoveSpeed mCharDieCom;
	public GameObject mHideBatObj;
	public GameObject mShowObj;
	
	//==================================================================================
	public csTileEvent_2_6_QuizBox()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_2_33_box_lock");
			if(mCharType == "Demian")
			{
				mPlayController.ShowMessagePopup(LO.String(mMsgKey) , this , "Not");
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_6_11") , this , "Not");
			}			
		}
		else if(_tag == "ITEMUSE")
		{
			if(mCharType == "Demian")
			{
				string itemKey = _info["ITEM"];
				if(itemKey == "item_2_1_catcher_room_box_key")
				{
					csBGMManager.PlayEffect("sound_1_53_box_open2");
					
					if(mState == "OK")
					{
						mShowObj.SetActive(true);
						mInfoController.SubItemCount("item_2_1_catcher_room_box_key","1");
						mInfoController.SetStringData("Use_item_2_1_catcher_room_box_key","Y");
						
						mInfoController.AddItemCount("item_2_6_3floor_key","1");
						mInfoController.SetStringData("Get_item_2_6_3floor_key","Y");						
					}
					else
					{
						mShowObj.SetActive(true);
						// The keypad is hidden before the death call, the same order the bat's
						// timed death uses.
						mPlayController.HideKeyPad();
						mCharDieCom.CharDie();
					}
				}
			}
		}
	}
}
