/*
 * Handles the box on map 2-5, which works with the stone tiles through shared flags in
 * mInfoController. The box stays locked until both the black and the red stone have been placed on
 * their stone tiles. It then offers a magic marble, and taking it empties the box, shows the gray
 * stones and changes the stone messages. Putting the marble back closes the box, shows the black
 * and red stones and hides the first two gray stones, after which the box reports itself locked
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_5_Box : csEventObjectBase
{
    public GameObject mOpenObj;
    public GameObject mOpenEmptyObj;
    public GameObject mCloseObj;
    public GameObject mColorStoneObj;
    public GameObject mBlackStoneObj;
    public GameObject mRedStoneObj;
    public List<GameObject> mGrayStoneObj = new List<GameObject>();
    public List<csEventInfoMessage> mStoneMsg = new List<csEventInfoMessage>();

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag, _info);
		
		if (_tag == "ACTION")
        {
            string check_key = mInfoController.GetStringData("Use_Map_2_5_item_2_2_black_stone");
            string check_red_stone = mInfoController.GetStringData("Use_Map_2_5_item_2_3_red_stone");

            // Both flags are written by csTileEvent_2_5_Stone when a stone of that key is placed.
            if (check_key == "Y" && check_red_stone == "Y")
            {
                string check_get_map_marble = mInfoController.GetStringData("Get_Map_2_5_item_2_1_magic_marble");

                // The unlocked box has three states: marble not taken offers it, taken but not
                // returned shows text 2_5_9, and returned shows the locked message.
                if(check_get_map_marble == "Y")
                {
                    string check_use_map_marble = mInfoController.GetStringData("Use_Map_2_5_item_2_1_magic_marble");
                    
                    if(check_use_map_marble == "Y")
                    {
                        csBGMManager.PlayEffect("sound_2_33_box_lock");
                        mPlayController.ShowMessagePopup(LO.SysString("sys_event_close1"), this, "Not");
                    }
                    else
                    {
                        mPlayController.ShowMessagePopup(LO.String("text_2_5_9"), this, "Not");
                    }
                }
                else
                {
                    mPlayController.ShowMessagePopup(LO.String("text_2_5_8"), this, "AskGet");
                }
            }
            else
            {
                csBGMManager.PlayEffect("sound_2_33_box_lock");
                mPlayController.ShowMessagePopup(LO.SysString("sys_event_close1"), this, "Not");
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

            if (result == "0")
            {
                csBGMManager.PlayEffect("sound_1_53_box_open2");

                mColorStoneObj.SetActive(false);
                mOpenEmptyObj.SetActive(true);
                mOpenObj.SetActive(false);
                mCloseObj.SetActive(false);
                mInfoController.AddItemCount("item_2_1_magic_marble", "1");
                mInfoController.SetStringData("Get_Map_2_5_item_2_1_magic_marble", "Y");

                for (int i = 0; i < mGrayStoneObj.Count; i++)
                {
                    mGrayStoneObj[i].SetActive(true);
                }

                //돌 메세지 확인용 변경
                for (int i = 0; i < mStoneMsg.Count; i++)
                {
                    // Every listed stone message now points at text 2_5_7, the same text the stone
                    // tiles show while the marble is out.
                    mStoneMsg[i].mMessage = "text_2_5_7";
                }

                csBGMManager.PlayEffect("sound_2_27_magic2");
            }
        }
		else if(_tag == "ITEMUSE")
		{
            string check_key = _info["ITEM"];

            if (check_key == "item_2_1_magic_marble")
            {
                string check_use_marble = mInfoController.GetStringData("Use_item_2_1_magic_marble");
                // The marble is only accepted when the Use_item_2_1_magic_marble flag is already
                // Y; otherwise using the item does nothing.
                if (check_use_marble == "Y")
                {
                    csBGMManager.PlayEffect("sound_2_25_close_box");

                    mCloseObj.SetActive(true);
                    mOpenEmptyObj.SetActive(false);
                    mOpenObj.SetActive(false);

                    // With this flag set, a stone tile whose Get_Map_2_5_ flag is unset gives its
                    // item on action.
                    mInfoController.SetStringData("Use_Map_2_5_item_2_1_magic_marble", "Y");
                    mInfoController.SubItemCount("item_2_1_magic_marble", "1");
                    mBlackStoneObj.SetActive(true);
                    mRedStoneObj.SetActive(true);
                    // mGrayStoneObj needs at least two entries here; any further entries stay
                    // shown.
                    mGrayStoneObj[0].SetActive(false);
                    mGrayStoneObj[1].SetActive(false);

                    csBGMManager.PlayEffect("sound_2_27_magic2");
                }
            }
		}
	}
}
