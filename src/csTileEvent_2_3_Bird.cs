/*
 * Drives the bird tile of map 2-3, whose result depends on the character and on story flags read
 * from mInfoController. For Demian, until the pyramid state flag is set, acting shows one of two
 * warnings and then offers a choice whose first answer breaks the floor and kills him; after that
 * flag is set, the bird offers a puzzle piece once. Items chain across maps: the red apple used
 * here yields a red stone, and once a red stone is placed on map 2-5, another red stone used here
 * is traded for a key head. For Priscilla, the glove breaks the bird and then lets a bucket be
 * filled with blood.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_3_Bird : csEventObjectBase
{
    public GameObject mHoleFloor;
    public GameObject mBrakeFloor;
    public GameObject mDefault_Bird;
    public GameObject mBroken_Bird;

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			if(mCharType == "Demian")
			{
                // The pyramid state decides between the dangerous first phase and the later item
                // phase.
                string check_key = mInfoController.GetStringData("Map_3_Pyramid_State");
                if (check_key != "Y")
                {
                    string check_use_red_apple = mInfoController.GetStringData("Use_item_2_5_red_apple");

                    // Text 2_3_5 appears only after the apple was used here and before the red
                    // stone was placed here; both other cases show text 2_3_2.
                    if (check_use_red_apple == "Y")
                    {
                        string check_map_2_3_red_stone = mInfoController.GetStringData("Use_MAp_2_3_item_2_3_red_stone");
                        if (check_map_2_3_red_stone == "Y")
                        {
                            mPlayController.ShowMessagePopup(LO.String("text_2_3_2"), this, "AskDie");
                        }
                        else
                        {
                            mPlayController.ShowMessagePopup(LO.String("text_2_3_5"), this, "AskDie");
                        }
                    }
                    else
                    {
                        mPlayController.ShowMessagePopup(LO.String("text_2_3_2"), this, "AskDie");
                    }
                }
                else
                {
                    string check_pyramid_item_get = mInfoController.GetStringData("Map_2_3_Bird_Pyramid_Item_Get");
                    if (check_pyramid_item_get != "Y")
                    {
                        mPlayController.ShowMessagePopup(LO.String("text_2_3_4"), this, "AskGet");
                    }
                }
			}
			else if(mCharType == "Priscilla")
			{
                string check_use_glove = mInfoController.GetStringData("Use_item_2_2_glove");
                if (check_use_glove != "Y")
                {
                    mPlayController.ShowMessagePopup(LO.String("text_2_3_7"), this, "Not");
                }
                else
                {
                    mPlayController.ShowMessagePopup(LO.String("text_2_3_6"), this, "Not");
                }
			}
		}
		else if(_tag == "AskDie")
		{
            // These are the same two choices as an item prompt, but the reply goes to "CharDie",
            // so accepting means falling through the floor.
            List<string> _messageList = new List<string>();
            _messageList.Add(LO.SysString("sys_event_item_get"));
            _messageList.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(_messageList, this, "CharDie");
		}
		else if(_tag == "CharDie")
		{
			string result = _info["RESULT"];

            // "0" is the first choice; any other answer leaves the floor intact.
            if (result == "0")
			{
                csBGMManager.PlayEffect("sound_2_51_broken_glass");
                
                mHoleFloor.SetActive( true );
                mCharController.CharacterDie("Default", 0.5f);
            }
		}
        else if (_tag == "ITEMUSE")
        {
            if (mCharType == "Demian")
            {
                string check_key = _info["ITEM"];

                if (check_key == "item_2_5_red_apple")
                {
                    csBGMManager.PlayEffect("sound_2_83_breaking");

                    // The apple is consumed and its Use_ flag set, which changes the warning text
                    // shown on later actions.
                    mBrakeFloor.SetActive(true);
                    mInfoController.AddItemCount("item_2_3_red_stone", "1");
                    mInfoController.SetStringData("Get_Map_2_3_item_2_3_red_stone", "Y");
                    mInfoController.SubItemCount("item_2_5_red_apple", "1");
                    mInfoController.SetStringData("Use_item_2_5_red_apple", "Y");
                }
                else if (check_key == "item_2_3_red_stone")
                {
                    // The stone is only taken here once the flag for placing a red stone on map
                    // 2-5 is set; otherwise nothing happens and the item is kept.
                    string check_map_2_5_red_stone = mInfoController.GetStringData("Use_Map_2_5_item_2_3_red_stone");
                    if (check_map_2_5_red_stone == "Y")
                    {
                        csBGMManager.PlayEffect("sound_2_83_breaking");

                        mInfoController.SubItemCount("item_2_3_red_stone", "1");
                        mInfoController.SetStringData("Use_MAp_2_3_item_2_3_red_stone", "Y");
                        mPlayController.ShowMessagePopup(LO.String("text_2_3_3"), this, "Not");
                        mInfoController.AddItemCount("item_2_2_catcher_room_key_head", "1");
                        mInfoController.SetStringData("Get_item_2_2_catcher_room_key_head", "Y");
                    }
                }
            }
            else if (mCharType == "Priscilla")
            {
                //장갑
                string check_key = _info["ITEM"];

                if (check_key == "item_2_2_glove")
                {
                    csBGMManager.PlayEffect("sound_2_18_crate_break4");

                    mInfoController.SubItemCount("item_2_2_glove", "1");
                    mInfoController.SetStringData("Use_item_2_2_glove", "Y");

                    // The bird images swap in the "Pr_Msg" branch, after this centre message
                    // closes.
                    mPlayController.ShowCenterMessageSingle(LO.String("text_2_3_8"), this, "Pr_Msg");
                }
                else if (check_key == "item_2_4_bucket")
                {
                    string check_use_glove = mInfoController.GetStringData("Use_item_2_2_glove");
                    // The bucket is only swapped for the blood bucket after the glove has been
                    // used on this bird.
                    if (check_use_glove == "Y")
                    {
                        csBGMManager.PlayEffect("sound_2_19_jamius_potiondrinklong");
                        
                        mInfoController.SubItemCount("item_2_4_bucket", "1");
                        mInfoController.AddItemCount("item_2_4_blood_bucket", "1");
                        mInfoController.SetStringData("Get_item_2_4_blood_bucket", "Y");
                    }
                }
            }
        }
        else if (_tag == "AskGet")
        {
            List<string> _messageList = new List<string>();
            _messageList.Add(LO.SysString("sys_event_item_get"));
            _messageList.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(_messageList, this, "GetItem");
        }
        else if (_tag == "GetItem")
        {
            string result = _info["RESULT"];

            // Accepting adds a puzzle piece and sets the flag that stops the offer on later
            // actions.
            if (result == "0")
            {
                mInfoController.AddItemCount("item_3_6_puzzle_E", "1");
                mInfoController.SetStringData("Map_2_3_Bird_Pyramid_Item_Get", "Y");
            }
        }
        else if (_tag == "Pr_Msg")
        {
            mDefault_Bird.SetActive( false );
            mBroken_Bird.SetActive( true );

            // This is the same text Priscilla sees on later actions once the glove flag is set.
            mPlayController.ShowMessagePopup(LO.String("text_2_3_6"), this, "Not");
        }
	}
}
