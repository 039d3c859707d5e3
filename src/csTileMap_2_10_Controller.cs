/*
 * Rebuilds one floor-2 map scene from four saved item flags on start, each checked on its own. The
 * flags hide the default object, show a crack with a whisper loop, or remove the statue and body
 * objects. Those last two also make their tiles walkable and clear their events. Listener stops
 * the whisper loop on "RemoveDoneListener".
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_2_10_Controller : csEventTileMapBase
{
	public csTileInfo mTile_8_7_Info;
	public csTileInfo mTile_7_5_Info;
	public GameObject mStatueObj;
	public GameObject mBodyObj;
	public GameObject mCrackObj;
	public GameObject mDefaultObj;

	public override void CustomStart ()
	{
		string aData = mInfoController.GetStringData("Use_item_2_9_small_hammer");
		string aGetDollBody = mInfoController.GetStringData("Get_item_2_10_doll_body");
		string aGetMirrorY = mInfoController.GetStringData("Get_item_2_10_mirror_Y");
		string aGetShotSword = mInfoController.GetStringData("Get_item_2_10_shot_sword");
		
		csBGMManager.PlayBGM("BGM_floor_2");
		
		if(aGetShotSword == "Y")
		{
			mDefaultObj.SetActive(false);
		}
		if(aGetMirrorY == "Y")
		{
			csBGMManager.PlayEffect("sound_0_100_whisper_loop");
			mCrackObj.SetActive(true);
		}
		// After the hammer is used, the statue is gone and tile 7_5 becomes walkable with no event
		// left on it.
		if(aData == "Y")
		{
			mTile_7_5_Info.mEnableMove = true;
			mTile_7_5_Info.mHaveEvent = false;
			mStatueObj.SetActive(false);;
		}
		if(aGetDollBody == "Y")
		{
			mTile_8_7_Info.mEnableMove = true;
			mTile_8_7_Info.mHaveEvent = false;
			mBodyObj.SetActive(false);;
		}
	}

	public override void Listener (string _tag = "" , Dictionary<string,string> _info = null)
	{
		base.Listener(_tag,_info);

		if (_tag == "RemoveDoneListener")	
		{
			csBGMManager.StopEffect("sound_0_100_whisper_loop");
		}
	}
}
