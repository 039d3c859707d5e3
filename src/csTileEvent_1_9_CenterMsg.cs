/*
 * Plays a page sound and shows the localized texts whose keys are listed in mMsgList as one
 * centered multi-message, in list order. An empty list still sends an empty message list.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_1_9_CenterMsg : csEventObjectBase
{
    public List<string> mMsgList = new List<string>();

    public csTileEvent_1_9_CenterMsg()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string,string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            csBGMManager.PlayEffect("sound_1_75_book2");

            List<string> tempList = new List<string>();

            for(int i = 0; i < mMsgList.Count; i++)
            {
                tempList.Add(LO.String(mMsgList[i]));
            }

            mPlayController.ShowCenterMessageMulti(tempList, this, "Not", "1");
        }
    }

}
