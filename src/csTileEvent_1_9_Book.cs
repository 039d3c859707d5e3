/*
 * Answers interaction on a book tile with one of two lines, depending on whether the glass key
 * flag is set. Using the book page on it trades that page for the glass key and sets the flag. Use
 * of any other item does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_1_9_Book : csEventObjectBase
{
    public csTileEvent_1_9_Book()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string,string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            string TempData = mInfoController.GetStringData("Get_item_1_9_glass_key");

            if(TempData != "Y")
            {
                // This line is shown until the flag is set in the ITEMUSE branch. "Not" matches no
                // branch here, so the exchange ends with this popup.
                mPlayController.ShowMessagePopup(LO.String("text_1_9_18"), this, "Not");
            }
            else
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_9_20"), this, "Not");
            }
        }
        else if(_tag == "ITEMUSE")
        {
            string TempData = _info["ITEM"];

            if(TempData == "item_1_6_book_page")
            {
                mPlayController.ShowMessagePopup(LO.String("text_1_9_19"), this, "Not");
                mInfoController.SubItemCount("item_1_6_book_page", "1");
                mInfoController.AddItemCount("item_1_9_glass_key", "1");
                mInfoController.SetStringData("Get_item_1_9_glass_key", "Y");
            }
        }
    }

}
