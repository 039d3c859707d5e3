/*
 * Handles one stone pedestal on map 2-5, configured by mItemKey. Using the matching item shows the
 * stone, records the placement and opens the box once both the black and the red stone flags are
 * set. Using any other item shows a red background and kills the character. After the box's marble
 * has been taken and returned, an action gives the stone back once.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_5_Stone : csEventObjectBase
{
    public GameObject mShowObj;
    public GameObject mRedBgObj;
    public GameObject mCloseObj;
    public GameObject mOpenObj;
    public string mItemKey = "";


    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        if (_tag == "ACTION")
        {
            csBGMManager.PlayEffect("sound_2_64_statue");

            string check_key = mInfoController.GetStringData("Get_Map_2_5_item_2_1_magic_marble");
            if (check_key == "Y")
            {
                string check_use_map_marble = mInfoController.GetStringData("Use_Map_2_5_item_2_1_magic_marble");
                if (check_use_map_marble == "Y" )
                {
                    // The flag key is built from mItemKey, for example
                    // "Get_Map_2_5_item_2_3_red_stone" for the red stone.
                    string check_get_stone = mInfoController.GetStringData("Get_Map_2_5_" + mItemKey);
                    if (check_get_stone != "Y")
                    {
                        csBGMManager.PlayEffect("sound_2_42_pick_up_set_down");

                        mInfoController.AddItemCount(mItemKey, "1");
                        mInfoController.SetStringData("Get_Map_2_5_" + mItemKey, "Y");
                        mShowObj.SetActive(false);
                    }
                }
                else
                {
                    // While the marble is out of the box, only this message is shown.
                    mPlayController.ShowMessagePopup(LO.String("text_2_5_7"), this, "Not");
                }
            }
        }
        else if (_tag == "ITEMUSE")
        {
            string check_key = _info["ITEM"];

            if (check_key == mItemKey)
            {
                csBGMManager.PlayEffect("sound_2_42_pick_up_set_down");

                mShowObj.SetActive(true);
                mInfoController.SubItemCount(mItemKey, "1");
                mInfoController.SetStringData("Use_Map_2_5_" + mItemKey, "Y");
                CheckSetStone();
            }
            else
            {
                mRedBgObj.SetActive(true);
                mCharController.CharacterDie("Default", 0.5f);
            }
        }
    }

    /// <summary>
    /// Runs after each placement; the open object is only shown once both stones are in, whichever
    /// stone tile placed last.
    /// </summary>
    private void CheckSetStone()
    {
        string check_key = mInfoController.GetStringData("Use_Map_2_5_item_2_2_black_stone");
        string check_red_stone = mInfoController.GetStringData("Use_Map_2_5_item_2_3_red_stone");

        if (check_key == "Y" && check_red_stone == "Y")
        {
            csBGMManager.PlayEffect("sound_1_53_box_open2");

            mCloseObj.SetActive(false);
            mOpenObj.SetActive(true);
        }
    }
}
