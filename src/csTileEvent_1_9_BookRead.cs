/*
 * Offers to read a book until the bookshelf event flag set by the bookcase tile is present; after
 * that, interaction does nothing. Interaction shows a prompt, then a read/ignore choice. Picking
 * the first option shows the book text centered.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_1_9_BookRead : csEventObjectBase
{
    public csTileEvent_1_9_BookRead()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string,string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            string TempData = mInfoController.GetStringData("Map_1_9_BookShelf_Event");

            if(TempData != "Y")
            {
                csBGMManager.PlayEffect("sound_1_75_book2");

                mPlayController.ShowMessagePopup(LO.String("text_1_9_1"), this, "AskRead");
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

            // RESULT is the chosen index as a string. "0" is the first entry added, the read
            // option; any other answer ends the chain.
            if(TempResult == "0")
            {
                mPlayController.ShowCenterMessageSingle(LO.String("text_1_9_2"), this, "Not", string.Empty);
            }
        }
    }

}
