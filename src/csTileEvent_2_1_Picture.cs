/*
 * A picture with character-specific behavior. Demian can read its text through a read/ignore
 * choice, while Priscilla only gets a message. Cutting it with the art knife consumes the knife
 * and reveals mShowPictureObj. After a message, it grants the white king and starts the ending
 * controller's first animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_1_Picture : csEventObjectBase
{
    public GameObject mShowPictureObj;

    public csTileEvent_2_1_Picture()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string,string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            csBGMManager.PlayEffect("sound_1_31_frame");

            if(mCharType == "Demian")
            {
                mPlayController.ShowMessagePopup(LO.String("text_2_1_6"), this, "AskRead");
            }
            else if(mCharType == "Priscilla")
            {
                mPlayController.ShowMessagePopup(LO.String("text_2_1_13"), this, "Not");
            }
        }
        else if(_tag == "AskRead")
        {
            List<string> tempList = new List<string>();

            tempList.Add(LO.SysString("sys_event_read"));
            tempList.Add(LO.SysString("sys_event_nothing"));

            mPlayController.ShowActionPopup(tempList, this, "Read");
        }
        else if(_tag == "Read")
        {
            string TempResult = _info["RESULT"];

            // Only the first option, read, shows the centered text. The picture stays readable
            // after the knife is used, since ACTION checks no flag.
            if(TempResult == "0")
            {
                mPlayController.ShowCenterMessageSingle(LO.String("text_2_1_7"), this, "Not", string.Empty);
            }
        }
        else if(_tag == "ITEMUSE")
        {
            string TempItem = _info["ITEM"];

            // Not gated by a flag or character, so each use of the knife here repeats the whole
            // sequence.
            if(TempItem == "item_2_4_art_knife")
            {
                csBGMManager.PlayEffect("sound_2_06_art_cut");

                mShowPictureObj.SetActive(true);

                mInfoController.SubItemCount("item_2_4_art_knife", "1");
                mInfoController.SetStringData("Use_item_2_4_art_knife", "Y");

                mPlayController.ShowMessagePopup(LO.String("text_2_1_9"), this, "Animation_Go");
            }
        }
        else if(_tag == "Animation_Go")
        {
            // Reached only as the follow-up tag of the knife message above, so the white king is
            // granted right before the animation is triggered.
            mInfoController.AddItemCount("item_2_1_white_king", "1");
            mInfoController.SetStringData("Get_item_2_1_white_king", "Y");

            mPlayController.mEndingController.Listener("ANIMATION_1");
        }
    }
}
