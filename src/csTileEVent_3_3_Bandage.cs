/*
 * Handles the bandage tile. An ACTION plays a sound and, until the Map_3_3_BloodEffect flag is
 * "Y", shows a popup handing off the tag "Blood". The "Blood" branch sets that flag and activates
 * mShowObj, so the prompt leads to the effect only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEVent_3_3_Bandage : csEventObjectBase 
{

	public GameObject mShowObj = null;

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_3_97_bandage");
			string vBloodEffect = mInfoController.GetStringData("Map_3_3_BloodEffect");

			if(vBloodEffect != "Y")
			{
				mPlayController.ShowMessagePopup(LO.String("text_3_3_9"), this, "Blood");
			}
			else
			{
				mPlayController.ShowCenterMessageSingle(LO.String("text_3_3_10"), this, "Not", string.Empty);
			}
		}
		else if(_tag == "Blood")
		{
			mInfoController.SetStringData("Map_3_3_BloodEffect", "Y");
			mShowObj.SetActive(true);
		}
	}
}
