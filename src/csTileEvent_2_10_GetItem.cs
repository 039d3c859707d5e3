/*
 * A reusable pickup tile set up in the inspector. mItemKey names the item and its "Get_" flag.
 * mFirstMsg and mSecondMsg are localization keys shown before and after pickup, and mState only
 * picks the sound. Accepting the offer adds one of the item and sets the flag, so later
 * interactions show the second message instead of the offer.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_10_GetItem : csEventObjectBase
{
    public GameObject mHideObj;

    public string mItemKey = string.Empty;

    public string mFirstMsg = string.Empty;
    public string mSecondMsg = string.Empty;

    /// <summary>
    /// Only "Frame" is special; every other value, including empty, plays the statue sound.
    /// </summary>
    public string mState = string.Empty;

    public csTileEvent_2_10_GetItem()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string,string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            if(mState == "Frame")
            {
                csBGMManager.PlayEffect("sound_1_31_frame");
            }
            else
            {
                csBGMManager.PlayEffect("sound_2_64_statue");
            }

            string TempData = mInfoController.GetStringData("Get_" + mItemKey);

            if(TempData != "Y")
            {
                mPlayController.ShowMessagePopup(LO.String(mFirstMsg), this, "AskGet");
            }
            else
            {
                mPlayController.ShowMessagePopup(LO.String(mSecondMsg), this, "Not");
            }
        }
        else if(_tag == "AskGet")
        {
            List<string> tempList = new List<string>();

            tempList.Add(LO.SysString("sys_event_item_get"));
            tempList.Add(LO.SysString("sys_event_nothing"));

            mPlayController.ShowActionPopup(tempList, this, "GetItem");
        }
        else if(_tag == "GetItem")
        {
            string TempResult = _info["RESULT"];

            if (TempResult == "0")
            {
                // mHideObj is optional here, unlike on the other pickup tiles, so a pickup with no
                // visible prop can leave it unassigned.
                if (mHideObj != null)
                {
                    mHideObj.SetActive(false);                    
                }

                mInfoController.AddItemCount(mItemKey, "1");
                mInfoController.SetStringData("Get_" + mItemKey, "Y");
            }
        }
    }

}
