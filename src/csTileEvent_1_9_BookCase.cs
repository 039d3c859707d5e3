/*
 * Takes black books placed on a bookcase. Each instance keeps its own use flag, built from mState.
 * Once both the "Up" and "Down" flags are set, it notifies mListener and records the shelf event
 * that the book-reading tile checks. Plain interaction only plays a sound and a message.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_1_9_BookCase : csEventObjectBase
{
    public GameObject mShowItem;
    public csEventReceiver mListener;

    /// <summary>
    /// Part of the persisted flag key, so the two shelves are expected to carry "Up" and "Down".
    /// Any other value sets a flag that CheckUseBook does not read.
    /// </summary>
    public string mState = string.Empty;

    public csTileEvent_1_9_BookCase()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string,string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            csBGMManager.PlayEffect("sound_1_75_book2");

            mPlayController.ShowMessagePopup(LO.String("text_1_9_17"), this, "Not");
        }
        else if(_tag == "ITEMUSE")
        {
            string TempItem = _info["ITEM"];

            if(TempItem == "item_4_9_blackbook")
            {
                string TempData = mInfoController.GetStringData("Use_" + mState + "_item_4_9_blackbook");

                if(TempData != "Y")
                {
                    csBGMManager.PlayEffect("sound_2_42_pick_up_set_down");

                    mInfoController.SubItemCount("item_4_9_blackbook", "1");
                    mInfoController.SetStringData("Use_" + mState + "_item_4_9_blackbook", "Y");
                    mShowItem.SetActive(true);
                }
            }

            // Runs after every item use, whatever the item, so the placement on the second shelf
            // is what fires the shared event.
            CheckUseBook();
        }
    }

    private void CheckUseBook()
    {
        string TempData_Up = mInfoController.GetStringData("Use_Up_item_4_9_blackbook");

        string TempData_Down = mInfoController.GetStringData("Use_Down_item_4_9_blackbook");

        if(TempData_Up == "Y" && TempData_Down == "Y")
        {
            mListener.Listener("Map_1_9_BookShelf_Event");
            mInfoController.SetStringData("Map_1_9_BookShelf_Event", "Y");
        }
    }

}
