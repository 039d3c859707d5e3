/*
 * Handles the picture tile of map 2-2 for two playable characters, as a chain of Listener calls
 * keyed by tag: each popup is given this object and the tag of the branch to run when it closes.
 * When Demian acts, he sees a message until the Map_2_2_Picture flag is set. Using the machete on
 * the picture cuts it, trades the machete for a key tail and plays a three-message dialog that
 * also sets the necklace flag. When Priscilla acts, a one-time hiding scene runs: keypad off, a
 * TimeStop sent to mListener, a black cover, the player turned down, two messages, cover removed
 * and keypad back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_2_UpPicture : csEventObjectBase
{
    public GameObject mPictureCutObj;
    /// <summary>
    /// Event receiver that is sent "TimeStop" when Priscilla's hiding scene starts.
    /// </summary>
    public csEventReceiver mListener;

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
            if (mCharType == "Demian")
            {
                string Get_Picture = mInfoController.GetStringData("Map_2_2_Picture");
                // The flag is only set in the "CharMsg" branch, so this message repeats until that
                // follow-up popup has been reached.
                if (Get_Picture != "Y")
                {
                    csBGMManager.PlayEffect("sound_1_31_frame");

                    mPlayController.ShowMessagePopup(LO.String("text_2_2_22"), this, "CharMsg");
                }
            }
            else if (mCharType == "Priscilla")
            {
                string Hide_Character = mInfoController.GetStringData("Map_2_2_Hide_Character");
                if (Hide_Character != "Y")
                {
                    csBGMManager.PlayEffect("sound_1_31_frame");

                    mPlayController.SettingEnableKeyPad(false);
                    mPlayController.HideKeyPad();
                    mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_37"), "ui_gameplay_priscilla2_basic", this, "Pr_FadeOut");
                    mListener.Listener("TimeStop");//이벤트 정지
                    csBGMManager.PlayEffect("sound_2_17_hide");
                }
            }
        }
        else if (_tag == "CharMsg")
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_23"), "ui_gameplay_demian1_upset", this, "Not");
            mInfoController.SetStringData("Map_2_2_Picture", "Y");
        }
		else if(_tag == "ITEMUSE")
		{
            // Any other item matches no branch, and nothing happens.
            string check_key = _info["ITEM"];

            if (check_key == "item_2_2_machete")
            {
                csBGMManager.PlayEffect("sound_2_06_art_cut");

                mPictureCutObj.SetActive( true );
                // Inventory counts are passed as strings; the Get_ flag records the key tail next
                // to its count.
                mInfoController.SubItemCount("item_2_2_machete", "1");
                mInfoController.SetStringData("Use_item_2_2_machete", "Y");
                mInfoController.AddItemCount("item_2_2_catcher_room_key_tail", "1");
                mInfoController.SetStringData("Get_item_2_2_catcher_room_key_tail", "Y");

                mPlayController.ShowMessagePopup(LO.String("text_2_2_32"), this, "Msg_1");
            }
		}
        else if (_tag == "Msg_1")
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_33"), "ui_gameplay_demian1_basic", this, "Msg_2");
        }
        else if (_tag == "Msg_2")
        {
            mPlayController.ShowMessagePopup(LO.String("text_2_2_34"), this, "Msg_3");
            mInfoController.SetStringData("Demian_Necklace", "Y");//목걸이 획득
        }
        else if (_tag == "Msg_3")
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_35"), "ui_gameplay_demian1_smile", this, "Not");
        }
        else if (_tag == "Pr_FadeOut")
        {
            mPlayController.EnableBlackCoverUnderUI(this, "Pr_CharMsg");
        }
        else if (_tag == "Pr_CharMsg")
        {
            // Under the black cover the player is turned to face down in two places: the nav
            // animation state and both direction fields of the character controller.
            mPlayController.mPlayerObject.GetComponent<csCharacterNav>().SetCharAnimState("DOWN_idle");
            mPlayController.mPlayerObject.GetComponentInChildren<csCharacterController>().mCharacterDirection = "DOWN";
            mPlayController.mPlayerObject.GetComponentInChildren<csCharacterController>().mCurrCharDirection = "DOWN";
            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_38"), "ui_gameplay_theophilus_pain", this, "Pr_CharMsg_1");
        }
        else if (_tag == "Pr_CharMsg_1")
        {
            csBGMManager.PlayEffect("sound_3_103_door_slam");
            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_39"), "ui_gameplay_theophilus_basic", this, "Pr_FadeIn");
        }
        else if (_tag == "Pr_FadeIn")
        {
            mPlayController.DisableBlackCoverUnderUI(this, "Pr_CharMsg_2");
        }
        else if (_tag == "Pr_CharMsg_2")
        {
            // Input comes back before the last message, and the hide flag set after it stops the
            // scene from replaying.
            mPlayController.SettingEnableKeyPad(true);
            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_40"), "ui_gameplay_priscilla2_basic", this, "Not");
            mInfoController.SetStringData("Map_2_2_Hide_Character", "Y");//프리시아 캐릭터 숨기기
        }
	}
}
