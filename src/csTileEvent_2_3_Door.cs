/*
 * Handles the catcher room door on map 2-3. It reports itself locked to Demian while the key has
 * not been used, and to Priscilla once the bat eye has been obtained; using the key unlocks it.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_3_Door : csEventObjectBase
{
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
        {
            if (mCharType == "Demian")
            {
                string check_key = mInfoController.GetStringData("Use_item_2_2_catcher_room_key");
                if (check_key != "Y")
                {
                    csBGMManager.PlayEffect("sound_0_19_door_lock_already");
                    mPlayController.ShowMessagePopup(LO.SysString("sys_event_close1"), this, "Not");
                }
            }
            else if (mCharType == "Priscilla")
            {
                string check_key = mInfoController.GetStringData("Get_item_2_6_bat_eye");
                if (check_key == "Y")
                {
                    csBGMManager.PlayEffect("sound_0_19_door_lock_already");
                    mPlayController.ShowMessagePopup(LO.SysString("sys_event_close1"), this, "Not");
                }
            }
		}
		else if (_tag == "ITEMUSE")
		{
            string check_key = _info["ITEM"];

            if (check_key == "item_2_2_catcher_room_key")
            {
                mInfoController.SetStringData("Use_item_2_2_catcher_room_key", "Y");
                mInfoController.SubItemCount("item_2_2_catcher_room_key", "1");
                // Changes the event type of the csItemHaveEvent on the same object to "DOOR"; the
                // Use_ flag set above stops Demian's locked message.
                gameObject.GetComponent<csItemHaveEvent>().mEventType = "DOOR";
            }
		}
	}
}
