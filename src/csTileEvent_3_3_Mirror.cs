using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_3_Mirror : csEventObjectBase 
{
	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			// Mirror_Action is recorded only on Demian's path, while BrokenMirrorState is not
			// "Y". Priscilla's path never sets it.
			if(mCharType == "Demian")
			{
				// The sound plays only for Demian; Priscilla's branch is silent.
				csBGMManager.PlayEffect("sound_3_98_Vanity");
				string brokenMirrorState = mInfoController.GetStringData("BrokenMirrorState");
				
				if(brokenMirrorState != "Y")
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_3_1"), this, "SetString");
				}
				else
				{
					mPlayController.ShowMessagePopup(LO.String("text_3_3_2"), this, "Not");
				}
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_3_2"), this, "Not");
			}
		}
		else if(_tag == "SetString")
		{
			mInfoController.SetStringData("Mirror_Action", "Y");
		}
	}
}
