/*
 * A statue that blocks its tile. Interaction only shows a message. Using the small hammer consumes
 * it, records its use, shows a centered message, hides mHideObj and makes the tile walkable.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_10_Statue : csEventObjectBase
{
    public GameObject mHideObj;

    public csTileEvent_2_10_Statue()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        if (_tag == "ACTION")
        {
            csBGMManager.PlayEffect("sound_2_64_statue");

            mPlayController.ShowMessagePopup(LO.String("text_2_10_3"), this, "Not");
        }
        else if(_tag == "ITEMUSE")
        {
            string TempData = _info["ITEM"];

            // No flag is checked first, so the hammer count is reduced every time this branch
            // runs.
            if(TempData == "item_2_9_small_hammer")
            {
                csBGMManager.PlayEffect("sound_2_34_crash");

                mInfoController.SubItemCount("item_2_9_small_hammer", "1");
                mInfoController.SetStringData("Use_item_2_9_small_hammer", "Y");
                mPlayController.ShowCenterMessageSingle(LO.String("text_2_6_15"), this, "Not", string.Empty);

                mHideObj.SetActive(false);

                // The tile becomes walkable and loses its event, so the statue no longer blocks
                // it.
                this.gameObject.GetComponent<csTileInfo>().mHaveEvent = false;
                this.gameObject.GetComponent<csTileInfo>().mEnableMove = true;
            }
        }
    }

}
