/*
 * A puzzle for Demian. Placing the magic marble swaps the visible object and opens a
 * right/left/place choice, and reaching three rights and four lefts grants the dagger. Priscilla
 * only hears a sound and sees a message. Once the dagger is taken and the down doll's second
 * animation flag is set, interacting gives a marble back once.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_1_Recode : csEventObjectBase
{
    public GameObject mDefaultObj;
    public GameObject mUseItemObj;

    /// <summary>
    /// Counts of right and left turns since the last reset. They live only in this instance, not in
    /// mInfoController, so they start at zero whenever the component is created.
    /// </summary>
    int mRight;
    int mLeft;

    public csTileEvent_2_1_Recode()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string,string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            if(mCharType == "Demian")
            {
                string TempData = mInfoController.GetStringData("Get_item_2_1_dagger");

                if(TempData != "Y")
                {
                    csBGMManager.PlayEffect("sound_2_02_stone_on_stone");

                    string TempUseMarble = mInfoController.GetStringData("Use_item_2_1_magic_marble");

                    // Before the marble is placed, only the hint message shows. Afterwards, ACTION
                    // reopens the rotation choice directly so the player can keep turning.
                    if(TempUseMarble != "Y")
                    {
                        mPlayController.ShowMessagePopup(LO.String("text_2_1_5"), this, "Not");
                    }
                    else if(TempUseMarble == "Y")
                    {
                        Listener("AskRecodeRotation");
                    }
                }
                else
                {
                    string TempDownDollAnim2 = mInfoController.GetStringData("Map_2_2_Donw_Doll_Anim_2");

                    // This flag is set by the down doll tile on its second dagger use. Only then
                    // is the marble handed back, and only while its pickup flag is unset.
                    if(TempDownDollAnim2 == "Y")
                    {
                        string TempGetMarble = mInfoController.GetStringData("Get_item_2_1_magic_marble");

                        if(TempGetMarble != "Y")
                        {
                            csBGMManager.PlayEffect("sound_2_42_pick_up_set_down");

                            mPlayController.ShowMessagePopup(LO.String("text_2_1_11"), this, "Not");
                            mInfoController.AddItemCount("item_2_1_magic_marble", "1");
                            mInfoController.SetStringData("Get_item_2_1_magic_marble", "Y");
                        }
                    }
                }
            }
            else if(mCharType == "Priscilla")
            {
                csBGMManager.PlayEffect("sound_2_02_stone_on_stone");

                mPlayController.ShowMessagePopup(LO.String("text_2_1_14"), this, "Not");
            }
        }
        else if(_tag == "ITEMUSE")
        {
            string TempItem = _info["ITEM"];


            // The inner check reads the marble's pickup flag, not its use flag. The marble can be
            // placed only while Get_item_2_1_magic_marble is unset, so the marble handed back
            // later cannot be placed here again.
            if(TempItem == "item_2_1_magic_marble")
            {
                string TempData = mInfoController.GetStringData("Get_item_2_1_magic_marble");

                if(TempData != "Y")
                {
                    csBGMManager.PlayEffect("sound_2_42_pick_up_set_down");

                    mDefaultObj.SetActive(false);
                    mUseItemObj.SetActive(true);

                    mInfoController.SubItemCount("item_2_1_magic_marble", "1");
                    mInfoController.SetStringData("Use_item_2_1_magic_marble", "Y");

                    Listener("AskRecodeRotation");
                }
            }
        }
        else if(_tag == "AskRecodeRotation")
        {
            List<string> tempList = new List<string>();

            tempList.Add(LO.SysString("sys_event_right"));
            tempList.Add(LO.SysString("sys_event_left"));
            tempList.Add(LO.SysString("sys_event_place"));

            mPlayController.ShowActionPopup(tempList, this, "RecodeRotation");
        }
        else if(_tag == "RecodeRotation")
        {
            csBGMManager.PlayEffect("sound_2_07_handle");

            string TempResult = _info["RESULT"];

            // "0", "1" and "2" are the indexes of right, left and place in the list built above.
            // Place resets both counts.
            if(TempResult == "0")
            {
                mRight = mRight + 1;
            }
            else if(TempResult == "1")
            {
                mLeft = mLeft + 1;
            }
            else if(TempResult == "2")
            {
                mRight = 0;
                mLeft = 0;
            }

            // The counts must match exactly, in any order. For example, R,R,R,L,L,L,L opens, and
            // so does L,R,L,R,L,R,L. A fourth right makes mRight 4, which cannot match again until
            // a reset.
            if(mRight == 3 && mLeft == 4)
            {
                csBGMManager.PlayEffect("sound_0_17_door_lock_open");

                List<string> tempList = new List<string>();

                tempList.Add(LO.SysString("sys_event_open1"));
                tempList.Add(LO.String("text_2_1_10"));

                // The counts are not cleared after opening, and the dagger is granted only by the
                // GetItem follow-up.
                mPlayController.ShowUserMessagePopup(tempList, this, "GetItem");
            }
        }
        else if(_tag == "GetItem")
        {
            mInfoController.AddItemCount("item_2_1_dagger", "1");
            mInfoController.SetStringData("Get_item_2_1_dagger", "Y");
        }
    }
}
