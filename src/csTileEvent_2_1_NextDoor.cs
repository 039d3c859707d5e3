/*
 * A door whose locked message depends on the character. Demian sees it until the third-floor key
 * has been used here, and Priscilla until the rabbit doll has been picked up. Using the key
 * consumes it, sets the used flag and switches the object's csItemHaveEvent type to "DOOR".
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_1_NextDoor : csEventObjectBase
{
    public csTileEvent_2_1_NextDoor()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string,string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            if(mCharType == "Demian")
            {
                string TempData = mInfoController.GetStringData("Use_item_2_6_3floor_key");

                // Once the flag is set, this method does nothing for Demian's ACTION.
                if(TempData != "Y")
                {
                    csBGMManager.PlayEffect("sound_0_19_door_lock_already");

                    mPlayController.ShowMessagePopup(LO.SysString("sys_event_close1"), this, "Not");
                }
            }
            else if(mCharType == "Priscilla")
            {
                string TempData = mInfoController.GetStringData("Get_item_2_7_rabbit_doll");

                if(TempData != "Y")
                {
                    csBGMManager.PlayEffect("sound_0_19_door_lock_already");

                    mPlayController.ShowMessagePopup(LO.SysString("sys_event_close1"), this, "Not");
                }
            }
        }
        else if(_tag == "ITEMUSE")
        {
            string TempItem = _info["ITEM"];

            // The key is taken whichever character uses it; this branch does not check mCharType.
            if(TempItem == "item_2_6_3floor_key")
            {
                mInfoController.SubItemCount("item_2_6_3floor_key", "1");
                mInfoController.SetStringData("Use_item_2_6_3floor_key", "Y");
                this.gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR";
            }
        }
    }
}
