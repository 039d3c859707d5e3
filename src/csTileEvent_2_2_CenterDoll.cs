/*
 * A doll that drives a chain of popups by tag. For Demian without the black stone, it offers a
 * game of three hands: a loss kills the character, a win grants the black stone, and a draw
 * replays. Once the down doll's second animation flag is set, handing the stone back yields the
 * machete and a four-step dialogue. For Priscilla, it offers gloves only while the hide-character
 * flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_2_CenterDoll : csEventObjectBase
{
    /// <summary>
    /// Outcome of the last Game call, "V", "L" or "D". The GameEnd branch that follows the result
    /// popup reads it.
    /// </summary>
    string mGameResult = string.Empty;

    /// <summary>
    /// True until the first round of this instance is played. It is not stored in mInfoController,
    /// so each new instance biases its first round again.
    /// </summary>
    bool mFirstGame = true;

    public csTileEvent_2_2_CenterDoll()
    {
    }

    public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        if(_tag == "ACTION")
        {
            if(mCharType == "Demian")
            {
                csBGMManager.PlayEffect("sound_2_68_small_doll");

                string TempData = mInfoController.GetStringData("Get_item_2_2_black_stone");

                if(TempData != "Y")
                {
                    // Each step passes a follow-up tag with its popup. The chain goes AskGame,
                    // PlayGame, SelectGame, ResultGame, GameEnd, then Lose, Victory or Draw.
                    mPlayController.ShowMessagePopup(LO.String("text_2_2_4"), this, "AskGame");
                }
                else if(TempData == "Y")
                {
                    string TempGetMachete = mInfoController.GetStringData("Get_item_2_2_machete");

                    if (TempGetMachete != "Y")
                    {
                        mPlayController.ShowMessagePopup(LO.String("text_2_2_17"), this, "Not");
                    }
                    else if(TempGetMachete == "Y")
                    {
                        mPlayController.ShowMessagePopup(LO.String("text_2_2_30"), this, "Not");
                    }
                }
            }
            else if(mCharType == "Priscilla")
            {
                string TempData = mInfoController.GetStringData("Get_item_2_2_glove");

                if(TempData != "Y")
                {
                    string TempHideCharacter = mInfoController.GetStringData("Map_2_2_Hide_Character");

                    if(TempHideCharacter == "Y")
                    {
                        mPlayController.ShowMessagePopup(LO.String("text_2_2_41"), this, "Pr_AskGet");
                    }
                    else
                    {
                        mPlayController.ShowMessagePopup(LO.String("text_2_2_43"), this, "Not");
                    }
                }
                else
                {
                    mPlayController.ShowMessagePopup(LO.String("text_2_2_42"), this, "Not");
                }
            }
        }
        else if(_tag == "AskGame")
        {
            List<string> tempList = new List<string>();

            tempList.Add(LO.String("text_2_2_5"));
            tempList.Add(LO.String("text_2_2_6"));

            mPlayController.ShowActionPopup(tempList, this, "PlayGame");
        }
        else if(_tag == "PlayGame")
        {
            string TempResult = _info["RESULT"];

            // Only the first option starts the game; the second ends the chain without playing.
            if(TempResult == "0")
            {
                mPlayController.ShowMessagePopup(LO.String("text_2_2_7"), this, "SelectGame");
            }
        }
        else if(_tag == "SelectGame")
        {
            List<string> tempList = new List<string>();

            tempList.Add(LO.String("text_2_2_8"));
            tempList.Add(LO.String("text_2_2_9"));
            tempList.Add(LO.String("text_2_2_10"));

            mPlayController.ShowActionPopup(tempList, this, "ResultGame");
        }
        else if(_tag == "ResultGame")
        {
            // RESULT is the index of the chosen hand in the three-entry list from SelectGame, and
            // it is parsed into Game's first argument.
            string TempResult = _info["RESULT"];

            if(mFirstGame)
            {
                // Unity's integer RandomRange excludes the upper bound, so this draws 0 to 9.
                // Values 0 to 7 become hand 1 (80%), 8 becomes hand 0 and 9 becomes hand 2 (10%
                // each). Against Game's table, choosing hand 2 on the first round wins 80% of the
                // time, hand 1 draws 80%, and hand 0 loses 80%.
                int TempInt = Random.RandomRange(0, 10);

                if(0 <= TempInt && TempInt <= 7)
                {
                    TempInt = 1;
                }
                else if(TempInt == 8)
                {
                    TempInt = 0;
                }
                else
                {
                    TempInt = 2;
                }

                // Cleared before the result is shown, so a draw and any later round use the
                // uniform draw below.
                mFirstGame = false;

                string TempGameText = Game(int.Parse(TempResult), TempInt);

                mPlayController.ShowMessagePopup(TempGameText, this, "GameEnd");
            }
            else
            {
                // Draws 0, 1 or 2 with equal chance.
                int TempInt = Random.RandomRange(0, 3);

                string TempGameText = Game(int.Parse(TempResult), TempInt);

                mPlayController.ShowMessagePopup(TempGameText, this, "GameEnd");                
            }
        }
        else if(_tag == "GameEnd")
        {
            if(mGameResult == "L")
            {
                mPlayController.ShowMessagePopup(LO.String("text_2_2_12"), this, "Lose");
            }
            else if(mGameResult == "V")
            {
                mPlayController.ShowMessagePopup(LO.String("text_2_2_11"), this, "Victory");
            }
            else if(mGameResult == "D")
            {
                // A draw loops back to SelectGame, so the player picks again, now against the
                // uniform draw.
                mPlayController.ShowMessagePopup(LO.String("text_2_2_13"), this, "Draw");
            }
        }
        else if(_tag == "Lose")
        {
            mPlayController.ShowMessagePopup(LO.String("text_2_2_16"), this, "CharacterDie");
        }
        else if(_tag == "CharacterDie")
        {
            // Final step of a loss. Nothing is added to the inventory, and mFirstGame stays false.
            csBGMManager.PlayEffect("sound_5_13_fade_in_fade_out");

            mCharController.CharacterDie("dis");
        }
        else if(_tag == "Victory")
        {
            mPlayController.ShowMessagePopup(LO.String("text_2_2_15"), this, "GetItem");
        }
        else if(_tag == "GetItem")
        {
            // Reached only via Victory. Once the flag is set, the ACTION check stops the game from
            // being offered again.
            mInfoController.AddItemCount("item_2_2_black_stone", "1");
            mInfoController.SetStringData("Get_item_2_2_black_stone", "Y");
        }
        else if(_tag == "Draw")
        {
            mPlayController.ShowMessagePopup(LO.String("text_2_2_14"), this, "SelectGame");
        }
        else if(_tag == "ITEMUSE")
        {
            // The flag set by the down doll's second dagger use gates this branch. Before that,
            // using any item here does nothing.
            string TempData = mInfoController.GetStringData("Map_2_2_Donw_Doll_Anim_2");

            if(TempData == "Y")
            {
                string TempItem = _info["ITEM"];

                if(TempItem == "item_2_2_black_stone")
                {
                    // Consumes the stone and records its use under a map-specific key. The machete
                    // comes from the next popup's follow-up tag.
                    mInfoController.SubItemCount("item_2_2_black_stone", "1");
                    mInfoController.SetStringData("Use_Map_2_2_item_2_2_black_stone", "Y");
                    mPlayController.ShowMessagePopup(LO.String("text_2_2_26"), this, "GetItem_Machete");
                }
            }
        }
        else if(_tag == "GetItem_Machete")
        {
            // The machete is granted while this message is shown. Msg_1 to Msg_4 then alternate
            // laugh-and-message popups with Demian portrait popups.
            mPlayController.ShowMessagePopup(LO.String("text_2_2_27"), this, "Msg_1");

            mInfoController.AddItemCount("item_2_2_machete", "1");
            mInfoController.SetStringData("Get_item_2_2_machete", "Y");
        }
        else if(_tag == "Msg_1")
        {
            csBGMManager.PlayEffect("sound_2_47_laugh2");

            mPlayController.ShowMessagePopup(LO.String("text_2_2_28"), this, "Msg_2");
        }
        else if(_tag == "Msg_2")
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_29"), "ui_gameplay_demian1_basic", this, "Msg_3");
        }
        else if(_tag == "Msg_3")
        {
            csBGMManager.PlayEffect("sound_2_47_laugh2");

            // This is the same text key that ACTION shows once the machete has been taken.
            mPlayController.ShowMessagePopup(LO.String("text_2_2_30"), this, "Msg_4");
        }
        else if(_tag == "Msg_4")
        {
            mPlayController.ShowCharacterMessagePopup(LO.String("text_2_2_31"), "ui_gameplay_demian1_upset", this, "Not");
        }
        else if(_tag == "Pr_AskGet")
        {
            List<string> tempList = new List<string>();

            tempList.Add(LO.SysString("sys_event_item_get"));
            tempList.Add(LO.SysString("sys_event_nothing"));

            mPlayController.ShowActionPopup(tempList, this, "Pr_GetItem");
        }
        else if(_tag == "Pr_GetItem")
        {
            // Declining leaves the glove flag unset, so the offer returns on the next interaction
            // while the hide flag is still set.
            string TempResult = _info["RESULT"];

            if(TempResult == "0")
            {
                mInfoController.AddItemCount("item_2_2_glove", "1");
                mInfoController.SetStringData("Get_item_2_2_glove", "Y");
            }
        }

    }

    /// <summary>
    /// Settles one round: _P is the player's hand and _N the doll's. It stores "V", "L" or "D" in
    /// mGameResult and returns the pair as text for the popup. Each hand beats the hand one index
    /// lower, and 0 beats 2. For example, _P 2 against _N 1 sets "V", and _P 0 against _N 1 sets
    /// "L".
    /// </summary>
    string Game(int _P, int _N)
    {
        //가위[0]  바위[1]  보[2]

        if(_P == 0)
        {
            if(_N == 0)
            {
                mGameResult = "D";

                return "가위 VS 가위";
            }
            else if(_N == 1)
            {
                mGameResult = "L";

                return "가위 VS 바위";
            }
            else if(_N == 2)
            {
                mGameResult = "V";

                return "가위 VS 보";
            }
        }
        else if(_P == 1)
        {
            if(_N == 0)
            {
                mGameResult = "V";

                return "바위 VS 가위";
            }
            else if(_N == 1)
            {
                mGameResult = "D";

                return "바위 VS 바위";
            }
            else if(_N == 2)
            {
                mGameResult = "L";

                return "바위 VS 보";
            }
        }
        else if(_P == 2)
        {
            if(_N == 0)
            {
                mGameResult = "L";

                return "보 VS 가위";
            }
            else if(_N == 1)
            {
                mGameResult = "V";

                return "보 VS 바위";
            }
            else if(_N == 2)
            {
                mGameResult = "D";

                return "보 VS 보";
            }
        }

        // Reached only when an argument is outside 0 to 2. mGameResult is then left as it was.
        return string.Empty;
    }
}
