using UnityEngine;
using System.Collections.Generic;

using P31RestKit;
using MiniJSON;

public class csTileEvent_3_4_Scale : csEventObjectBase 
{

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			mPlayController.ShowMessagePopup(LO.String("text_3_4_33"), this, "Not");
		}
		else if(_tag == "ITEMUSE") 
		{
			// The chain is taken without any sound or popup. Only the count and the Use flag
			// change.
			string itemKey = _info["ITEM"];
			if( itemKey == "item_2_6_chain" )
			{
				mInfoController.SubItemCount("item_2_6_chain", "1");
				mInfoController.SetStringData("Use_item_2_6_chain", "Y");
			}
		}
	}
}
