/*
 * Every action on the board plays a chop sound. Then the "Demian" type sees a four-page story and
 * the "Priscilla" type sees one message; any other type hears only the sound. Both popups are
 * passed "Not", which no branch handles, so nothing follows them.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileEvent_2_6_Bord : csEventObjectBase
{
	//==================================================================================
	public csTileEvent_2_6_Bord()
	{}
	//==================================================================================
	public override void Listener(string _tag = "" , Dictionary<string , string> _info = null)
	{
		base.Listener (_tag, _info);

		if (_tag == "ACTION")
		{
			csBGMManager.PlayEffect("sound_1_21_wood_chop_03");
			if(mCharType == "Demian")
			{
				StoryPopup();
			}
			else if(mCharType == "Priscilla")
			{
				mPlayController.ShowMessagePopup(LO.String("text_2_6_14") , this , "Not");
			}
		}	
	}
	//==================================================================================
	private void StoryPopup()
	{
		// Pages show in the order they are added. All four share one image and one atlas and
		// differ only in their text key, text_2_6_1 to text_2_6_4.
		List<StoryData> storyList = new List<StoryData>();
		
		StoryData story1 = new StoryData();
		story1.mImageFileName = "ui_play_im3";
		story1.mAtlasFileName = "Atlas_UI_Image_4";
		story1.mMessageContainer.Add(LO.String("text_2_6_1"));
		
		StoryData story2 = new StoryData();
		story2.mImageFileName = "ui_play_im3";
		story2.mAtlasFileName = "Atlas_UI_Image_4";
		story2.mMessageContainer.Add(LO.String("text_2_6_2"));
		
		StoryData story3 = new StoryData();
		story3.mImageFileName = "ui_play_im3";
		story3.mAtlasFileName = "Atlas_UI_Image_4";
		story3.mMessageContainer.Add(LO.String("text_2_6_3"));
		
		StoryData story4 = new StoryData();
		story4.mImageFileName = "ui_play_im3";
		story4.mAtlasFileName = "Atlas_UI_Image_4";
		story4.mMessageContainer.Add(LO.String("text_2_6_4"));
			
		storyList.Add(story1);
		storyList.Add(story2);
		storyList.Add(story3);
		storyList.Add(story4);
		
		mPlayController.ShowStoryPopup(storyList , this , "Not");
	}
}
