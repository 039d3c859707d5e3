/*
 * A doll blocking two tiles, this one and mSideInfo. The first dagger use sets animation flag 1,
 * hides the first two mHideObj entries and opens both tiles without consuming the dagger. A later
 * dagger use consumes it, hides the first two mUpDollObj entries and sets flag 2, which the record
 * tile and the center doll read.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_2_DownDoll : csEventObjectBase
{
    public List<GameObject> mHideObj = new List<GameObject>();

    public csTileInfo mSideInfo;

    /// <summary>
    /// Cached in CustomStart; the ITEMUSE branch relies on CustomStart having run first.
    /// </summary>
    csTileInfo mMyTileInfo;

    public List<GameObject> mUpDollObj = new List<GameObject>();

    public csTileEvent_2_2_DownDoll()
    {
    }

    public override void CustomStart()
    {
        base.CustomStart();

        mMyTileInfo = this.gameObject.GetComponent<csTileInfo>();
    }

    public override void Listener(string _tag = "", Dictionary<string,string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            // Keyed on the dagger's use flag. While that flag is unset, interaction plays a laugh
            // and a two-popup exchange ending on Demian's portrait.
            string TempData = mInfoController.GetStringData("Use_item_2_1_dagger");

            if(TempData != "Y")
            {
                csBGMManager.PlayEffect("sound_1_04_pierrot_laugh");

                mPlayController.ShowMessagePopup(LO.String("text_2_2_1"), this, "TileAnim_1");
            }
        }
        else if(_tag == "TileAnim_1")
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_2"), "ui_gameplay_demian1_hate", this, "Not");
        }
        else if(_tag == "ITEMUSE")
        {
            string TempItem = _info["ITEM"];

            if(TempItem == "item_2_1_dagger")
            {
                string TempData = mInfoController.GetStringData("Map_2_2_Donw_Doll_Anim_1");

                if(TempData != "Y")
                {
                    csBGMManager.PlayEffect("sound_2_14_baby_scream");

                    mPlayController.ShowCenterMessageSingle(LO.String("text_2_2_21"), this, "Not", "2");

                    // Entries 0 and 1 must exist in the inspector list, or these lines throw
                    // ArgumentOutOfRangeException.
                    mHideObj[0].SetActive(false);
                    mHideObj[1].SetActive(false);

                    mMyTileInfo.mEnableMove = true;
                    mMyTileInfo.mHaveEvent = false;

                    mSideInfo.mEnableMove = true;
                    mSideInfo.mHaveEvent = false;

                    mInfoController.SetStringData("Map_2_2_Donw_Doll_Anim_1", "Y");
                }
                else
                {
                    // Only this second use consumes the dagger, so it stays in the inventory after
                    // the first use.
                    mInfoController.SubItemCount("item_2_1_dagger", "1");

                    mUpDollObj[0].SetActive(false);
                    mUpDollObj[1].SetActive(false);

                    mMyTileInfo.mEnableMove = true;
                    mMyTileInfo.mHaveEvent = false;

                    mSideInfo.mEnableMove = true;
                    mSideInfo.mHaveEvent = false;

                    mInfoController.SetStringData("Map_2_2_Donw_Doll_Anim_2", "Y");
                }
            }
        }
    }

}
