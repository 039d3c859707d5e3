/*
 * Plays a wither sound and shows a message that depends on mCharType. For any character other than
 * "Demian" or "Priscilla", only the sound plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_1_Ivy : csEventObjectBase
{
    public csTileEvent_2_1_Ivy()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        if (_tag == "ACTION")
        {
            csBGMManager.PlayEffect("sound_3_43_flower_wither");

            if(mCharType == "Demian")
            {
                mPlayController.ShowMessagePopup(LO.String("text_2_1_8"), this, "Not");
            }
            else if(mCharType == "Priscilla")
            {
                mPlayController.ShowMessagePopup(LO.String("text_2_1_12"), this, "Not");
            }
        }
    }
}
