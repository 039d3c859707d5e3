/*
 * Lets the player pick up the doll body once. Interaction prompts only while its pickup flag is
 * unset. Accepting hides mHideObj, makes the tile walkable with no further event, and adds the
 * item.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_10_Body : csEventObjectBase
{

    public GameObject mHideObj;

    public csTileEvent_2_10_Body()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            string TempData = mInfoController.GetStringData("Get_item_2_10_doll_body");

            if(TempData != "Y")
            {
                mPlayController.ShowMessagePopup(LO.String("text_2_10_8"), this, "AskGet");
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

            if(TempResult == "0")
            {
                // Both flags on this object's csTileInfo are switched together. The object must
                // carry a csTileInfo, or GetComponent yields null and the assignment throws.
                this.gameObject.GetComponent<csTileInfo>().mHaveEvent = false;
                this.gameObject.GetComponent<csTileInfo>().mEnableMove = true;

                mHideObj.SetActive(false);

                mInfoController.AddItemCount("item_2_10_doll_body", "1");
                mInfoController.SetStringData("Get_item_2_10_doll_body", "Y");
            }
        }
    }


}
