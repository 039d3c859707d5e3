/*
 * Starts the tutorial map: CustomStart shows the opening message, whose "Tu_1" step reveals the
 * arrow marker and shows a second message. A "Tutorial_TileEvent" tag shows a one-time hint,
 * guarded by the flag of the same name.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_0_0_Controller : csEventTileMapBase 
{
	public GameObject mArrowObj;
	//Overrides

	public override void CustomStart()
	{
		mPlayController.ShowMessagePopup(LO.String("text_0_0_1"),this,"Tu_1");
	}
	
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		base.Listener(_tag,_info);
		
		if(_tag == "Tu_1")
		{
			mArrowObj.SetActive(true);
			mPlayController.ShowMessagePopup(LO.String("text_0_0_2"),this,"Not");	
		}
		
		
		else if (_tag == "Tutorial_TileEvent")
		{
			string Tutorial_TileEvent = mInfoController.GetStringData("Tutorial_TileEvent");
			
			if(Tutorial_TileEvent != "Y")
			{
				mInfoController.SetStringData("Tutorial_TileEvent","Y");
				mPlayController.ShowMessagePopup(LO.String("text_0_0_3"),this,"Not");	
			}
		}
	}

}
