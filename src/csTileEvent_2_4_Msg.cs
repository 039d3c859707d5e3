/*
 * Shows a statue inscription on map 2-4. Demian is asked to confirm and, on the first choice, sees
 * the text under mMsgKey as a centre message; Priscilla gets a fixed message.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_4_Msg : csEventObjectBase
{
	/// <summary>
	/// Localisation key of the text shown on confirmation, set per instance.
	/// </summary>
	public string mMsgKey = "";

	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
            csBGMManager.PlayEffect("sound_2_64_statue");

            if(mCharType == "Demian")
			{
                mPlayController.ShowMessagePopup(LO.String("text_2_4_1"), this, "AskCon");
			}
			else if(mCharType == "Priscilla")
			{
                mPlayController.ShowMessagePopup(LO.String("text_2_4_15"), this, "Not");
			}
		}
        else if (_tag == "AskCon")
        {
            List<string> _messageList = new List<string>();
            _messageList.Add(LO.SysString("sys_event_confirmation"));
            _messageList.Add(LO.SysString("sys_event_nothing"));
            mPlayController.ShowActionPopup(_messageList, this, "Con");
        }
        else if (_tag == "Con")
        {
            string result = _info["RESULT"];

            // Any answer but "0" closes without showing the text.
            if (result == "0")
            {
                mPlayController.ShowCenterMessageSingle(LO.String(mMsgKey), this, "Not");
            }
        }
	}
}
