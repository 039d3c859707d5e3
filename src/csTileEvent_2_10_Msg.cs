/*
 * Handles a mirror. Until the mirror item flag is set, interaction shows two lines, and using the
 * sledgehammer on it leads to an item-get choice. Accepting reveals mShowObj, adds the mirror item
 * and sets its flag. After that, interaction shows a different single message.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_10_Msg : csEventObjectBase
{
    public GameObject mShowObj;

    public csTileEvent_2_10_Msg()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            string TempData = mInfoController.GetStringData("Get_item_2_10_mirror_Y");

            if(TempData != "Y")
            {
                List<string> tempList = new List<string>();

                tempList.Add(LO.String("text_2_10_2"));
                tempList.Add(LO.String("text_2_8_13"));

                mPlayController.ShowUserMessagePopup(tempList, this, "Not");
            }
            else
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_8_7"), this, "Not");
            }
        }
        else if(_tag == "ITEMUSE")
        {
            string TempItem = _info["ITEM"];

            // Other items are ignored, and the sledgehammer is not consumed. A use after pickup
            // does nothing because of the flag check.
            if(TempItem == "item_3_7_sledgehammer")
            {
                string TempData = mInfoController.GetStringData("Get_item_2_10_mirror_Y");

                if(TempData != "Y")
                {
                    csBGMManager.PlayEffect("sound_1_56_breaking_glass_2");

                    mPlayController.ShowMessagePopup(LO.String("text_1_8_6"), this, "AskGet");
                }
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

            // Declining leaves the flag unset, so the sledgehammer can be used again to repeat the
            // offer.
            if(TempResult == "0")
            {
                csBGMManager.PlayEffect("sound_2_34_crash");

                mShowObj.SetActive(true);

                mInfoController.AddItemCount("item_2_10_mirror_Y", "1");
                mInfoController.SetStringData("Get_item_2_10_mirror_Y", "Y");


                // The crash and the whisper effects are started back to back, with only the state
                // changes between them.
                csBGMManager.PlayEffect("sound_0_100_whisper");
            }
        }
    }
}
