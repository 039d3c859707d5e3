/*
 * Runs the second Priscilla ending on this map. When CustomStart finds that state, it removes the
 * black cover and spawns Dorothy one second later. Each walk or popup callback sends the next tag
 * to Listener, which walks Dorothy out, covers the screen and finally forces the player onto
 * another map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csTileMap_6_6_Controller : csEventTileMapBase 
{
	/// <summary>
	/// Spawn point copied into both Dorothy's nav start position and her transform.
	/// </summary>
	public GameObject mDorothyStartPos;
	private GameObject mDorothyObj;

	//**-Overrides						
	//---------------------------------------------
	//	-public
	//---------------------------------------------
	
	public override void CustomStart()
	{
		base.CustomStart();

		string state = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		
		if(state == "Priscilla_Ending_2")
		{
			mPlayController.DisableBlackCoverUnderUI(this,"Not");
			// Invoke calls CreateDorothy by its name string, so renaming that method stops the
			// spawn without a compile error.
			Invoke("CreateDorothy",1.0f);
		}
	}

	//**-Listeners
	//--------------------------------------------------------
	//  -public
	//--------------------------------------------------------

	public override void Listener(string _tag = "",Dictionary<string,string> _info = null)
	{
		// The same spawn can also be started by sending Priscilla_Ending_2 directly.
		if(_tag == "Priscilla_Ending_2")
		{
			CreateDorothy();
		}

		else if(_tag == "Priscilla_Ending_2_1")
		{
			// The camera follows Dorothy, who turns to face down while her line is shown.
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(mDorothyObj,100);
			mDorothyObj.GetComponent<csCharacterNav>().SetCharAnimState("DOWN_idle");

			mPlayController.ShowCharacterMessagePopup(LO.String("text_7_10_1"),"ui_gameplay_dorothy_sad",this,"Priscilla_Ending_2_2");
		}

		else if(_tag == "Priscilla_Ending_2_2")
		{
			mDorothyObj.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(4,5),"RIGHT",this,"Priscilla_Ending_2_3_1");
		}

		else if(_tag == "Priscilla_Ending_2_3_1")
		{
			// Dorothy is hidden, not destroyed, before the cover goes up.
			mDorothyObj.SetActive(false);

			mPlayController.EnableBlackCoverUnderUI(this,"Priscilla_Ending_2_3");
		}

		else if(_tag == "Priscilla_Ending_2_3")
		{
			// The camera is switched back to the player object before CompulsionMapMove moves the
			// player.
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget(mPlayController.mPlayerObject,100);
			mPlayController.CompulsionMapMove(new Vector2(4,7),"UP",new Vector2(6,11));
		}
	}
	
	//------------------------------------------------
	//private
	//------------------------------------------------
	
	private void CreateDorothy()
	{
		csPlayGameController playController = mPlayObject.GetComponent<csPlayGameController>();
		
		mDorothyObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianDorothyBase");
		mDorothyObj.transform.parent = playController.mMapContainer.transform;
		
		csCharacterNav characterNav = mDorothyObj.GetComponent<csCharacterNav>();
		characterNav.mTileController = gameObject.GetComponent<csTileController>();
		characterNav.mStartPosition = mDorothyStartPos;
		mDorothyObj.transform.position = mDorothyStartPos.transform.position;
		characterNav.SetCharAnimState("UP_idle");
		
		// Arrival at (2,9) starts the chain at 2_1.
		characterNav.MoveAndShowDirection(new Vector2(2,9),"UP",this,"Priscilla_Ending_2_1");
	}
}
