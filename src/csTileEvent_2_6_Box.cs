/*
 * For "Demian", the "Map_3_Pyramid_State" flag decides the outcome: the box either offers the
 * chain once or kills the character through mCharDieCom. "Priscilla" only gets a locked message.
 * Taking the chain goes through AskGet and GetItem; choice "0" swaps mHideObj for mShowObj, adds
 * the chain and sets its Get flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_6_Box : csEventObjectBase
{
	public csEvent_2_6_CharMoveSpeed mCharDieCom;
	public GameObject mHideObj;
	public GameObject mShowObj;
	
	//==================================================================================
	public csTileEvent_2_6_Box()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			if(mCharType == "Demian")
			{
				string pyramidState = mInfoController.GetStringData("Map_3_Pyramid_State");
				if(pyramidState == "Y")
				{
					string getKey = mInfoController.GetStringData("Get_item_2_6_chain");
					// Once the chain is taken, this branch shows nothing, so later actions are
					// silent.
					if(getKey != "Y")
					{
						csBGMManager.PlayEffect("sound_1_53_box_open2");
						mPlayController.ShowMessagePopup(LO.String("text_2_6_5") , this , "AskGet");
					}
				}
				else
				{
					csBGMManager.PlayEffect("sound_2_33_box_lock");
					mPlayController.ShowMessagePopup(LO.String("text_2_6_10") , this , "CharDie");
				}
			}
			else if(mCharType == "Priscilla")
			{
				csBGMManager.PlayEffect("sound_2_33_box_lock");
				mPlayController.ShowMessagePopup(LO.String("text_2_6_13") , this , "Not");
			}
		}
		else if (_tag == "CharDie")
		{
			mCharDieCom.CharDie();
		}
		else if (_tag == "AskGet")
		{
			List<string> selectMsgs = new List<string>();
			selectMsgs.Add(LO.SysString("sys_event_item_get"));
			// Index 0 takes the item and index 1 declines; GetItem only checks for "0", so
			// declining does nothing.
			selectMsgs.Add(LO.SysString("sys_event_nothing"));
			mPlayController.ShowActionPopup(selectMsgs , this , "GetItem");			
		}
		else if (_tag == "GetItem")
		{
			string result = _info["RESULT"];
			if(result == "0")
			{
				csBGMManager.PlayEffect("sound_1_53_box_open2");
				mHideObj.SetActive(false);
				mShowObj.SetActive(true);
				mInfoController.AddItemCount("item_2_6_chain","1");
				mInfoController.SetStringData("Get_item_2_6_chain" , "Y");
				mPlayController.ShowCharacterMessagePopup(LO.String("text_2_6_18") , "ui_gameplay_demian1_basic" , this , "Not");
			}
		}
	}
}
