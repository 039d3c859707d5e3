/*
 * Offers a box key until its pickup flag is set, using a generic system prompt followed by an
 * item-get choice. Accepting adds the key, sets the flag and frees the tile so it no longer blocks
 * movement.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_1_IvyFall : csEventObjectBase
{
    public GameObject mHideObj;

    public csTileEvent_2_1_IvyFall()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        if (_tag == "ACTION")
        {
            string TempData = mInfoController.GetStringData("Get_item_2_1_catcher_room_box_key");

            if (TempData != "Y")
            {
                mPlayController.ShowMessagePopup(LO.SysString("sys_event_what"), this, "AskGet");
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

            // "0" is the first option, the item-get entry. Declining leaves the tile blocking and
            // the flag unset, so the offer can be repeated.
            if(TempResult == "0")
            {
                mInfoController.AddItemCount("item_2_1_catcher_room_box_key", "1");
                mInfoController.SetStringData("Get_item_2_1_catcher_room_box_key", "Y");
                this.gameObject.GetComponent<csTileInfo>().mHaveEvent = false;
                this.gameObject.GetComponent<csTileInfo>().mEnableMove = true;
            }
        }
    }
}
