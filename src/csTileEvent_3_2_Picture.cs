using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_3_2_Picture : csEventObjectBase 
{

	public GameObject mHideObj = null;

	public override void Listener (string _tag = "", Dictionary<string, string> _info = null) 
	{
		base.Listener (_tag, _info);
		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_3_02_gynation_paper2");
			if(mCharType == "Demian")
			{
				string animationState = mInfoController.GetStringData("Map_3_3_Animation");
				if(animationState != "Y")
				{
					mPlayController.ShowImage("Atlas_UI_Image_2", "ui_play_im5_1", null, string.Empty);
				}
			}
			else if(mCharType == "Priscilla")
			{
				string getGirlPicture = mInfoController.GetStringData("Get_item_3_2_girl_picture");

				if(getGirlPicture != "Y")
				{
					mPlayController.ShowCharacterMessagePopup(LO.String("text_3_2_18"), 
					                                          "ui_gameplay_priscilla2_basic",
					                                          this, 
					                                          "ShowImage");
				}
			}
		}
		else if(_tag == "Pr_Msg")
		{
			mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c2"),
			                                          "ui_gameplay_priscilla2_basic", 
			                                          this, 
			                                          "Not");
			// The item count and the Get_ flag are written together. The flag is what the ACTION
			// branch checks to stop the chain from starting again.
			mInfoController.AddItemCount("item_3_2_girl_picture", "1");
			mInfoController.SetStringData("Get_item_3_2_girl_picture", "Y");
			mHideObj.SetActive(false);
		}
		else if(_tag == "ShowImage")
		{
			mPlayController.ShowImage("Atlas_UI_Image_2", "ui_play_im5_1", this, "Pr_Msg");
			csPlayerSecure.GetInstance().SetString("Album_Image_13", "Y");
		}
	}
}
