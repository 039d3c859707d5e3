/*
 * A look-at tile configured by mState: "Flower" plays a wither sound, and anything else a metal
 * sound. Demian gets a confirm/ignore choice. Confirming shows a centered text for the flower, or
 * otherwise an image from a UI atlas. Priscilla only gets a message chosen by mState.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_2_Confirmation : csEventObjectBase
{
    public string mState = string.Empty;

    public csTileEvent_2_2_Confirmation()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            // The else-if tests the negated condition, so exactly one of the two sounds plays.
            if(mState == "Flower")
            {
                csBGMManager.PlayEffect("sound_3_43_flower_wither");
            }
            else if(mState != "Flower")
            {
                csBGMManager.PlayEffect("sound_2_13_metal_handling_bars");
            }

            // Characters other than the two named get the sound but no popup.
            if(mCharType == "Demian")
            {
                mPlayController.ShowMessagePopup(LO.SysString("sys_event_what"), this, "AskCon");
            }
            else if(mCharType == "Priscilla")
            {
                if(mState == "Flower")
                {
                    mPlayController.ShowMessagePopup(LO.String("text_1_4_1"), this, "Not");
                }
                else
                {
                    mPlayController.ShowMessagePopup(LO.String("text_2_2_36"), this, "Not");
                }
            }
        }
        else if(_tag == "AskCon")
        {
            List<string> tempList = new List<string>();

            tempList.Add(LO.SysString("sys_event_confirmation"));
            tempList.Add(LO.SysString("sys_event_nothing"));

            mPlayController.ShowActionPopup(tempList, this, "ShowImage");
        }
        else if(_tag == "ShowImage")
        {
            string TempResult = _info["RESULT"];

            if(TempResult == "0")
            {
                if(mState == "Flower")
                {
                    mPlayController.ShowCenterMessageSingle(LO.String("text_2_2_3"), this, "Not", "1");
                }
                else if(mState != "Flower")
                {
                    // No follow-up tag is passed here, so the chain ends with the image.
                    mPlayController.ShowImage("Atlas_UI_Image_4", "ui_play_im1");
                }
            }
        }
    }

}
