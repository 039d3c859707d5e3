/*
 * Plays Demian's prologue, a walk-in followed by text over a black cover that ends in a map
 * change. "Demian_Pro_Start" waits two seconds, then spawns Demian with the young animator. Only
 * when the ending state read in CustomStart is "PROLOGUE_DEMIAN" does a gate sound play and Demian
 * walk to (5,8) facing down. That walk starts Pro_Anim_1 to Pro_Anim_4: a message popup, a black
 * cover, two centred lines, then a map change to (7,2).
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_5_3_DemianPro : csEventTileMapBase
{
	public GameObject mPro_StartPos;

	GameObject mDadObj;

	GameObject mDemianObj;
	
	string mState = string.Empty;

	public override void CustomStart(){
		base.CustomStart();
		mState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
	}

	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ){
		// The controller sends this tag after its own 0.5 s delay, so Demian appears about 2.5 s
		// after the scene starts.
		if (_tag == "Demian_Pro_Start")
		{
			Invoke("ProCharCreate",2);
		}
		else if (_tag == "Pro_Anim_1")
		{
			Debug.Log("Pro_Anim_1----------------------->");
			List<string> _data = new List<string>();
			_data.Add(LO.String("text_5_3_12"));
			_data.Add(LO.SysString("sys_event_c2"));
			mPlayController.ShowUserMessagePopup(_data,this,"Pro_Anim_2");
		}
		else if (_tag == "Pro_Anim_2"){
			mPlayController.EnableBlackCoverUnderUI( this, "Pro_Anim_3" );
		}
		else if (_tag == "Pro_Anim_3"){
			List<string> _data = new List<string>();
			_data.Add(LO.String("text_7_1_2"));
			_data.Add(LO.String("text_7_1_3"));
			mPlayController.ShowCenterMessageMulti(_data,this,"Pro_Anim_4","1");
		}
		else if (_tag == "Pro_Anim_4"){
			mPlayController.CompulsionMapMove( new Vector2(7,2),"UP" , new Vector2(5,6));
		}
		else if (_tag == "RemoveDoneListener"){
			string _tempState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
			if (_tempState == "PROLOGUE_DEMIAN"){
				csBGMManager.CompusionStopBGM();
			}
		}
	}

	private void ProCharCreate()
	{
		CreateDemian();
	}

	private void CreateDemian(){
		
		csPlayGameController _control = mPlayObject.GetComponent<csPlayGameController>();
		
		mDemianObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "DemianBase" );
		mDemianObj.GetComponentInChildren<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("images/object_animation/character_demian/Anim/Demian_young_black");
		mDemianObj.transform.parent = _control.mMapContainer.transform;
		csCharacterNav _nav = mDemianObj.GetComponent<csCharacterNav>();
		
		_nav.mTileController = gameObject.GetComponent<csTileController>();
		_nav.mStartPosition = mPro_StartPos;
		
		mDemianObj.transform.position = mPro_StartPos.transform.position;
		
		mDemianObj.GetComponentInChildren<csCharacterController>().enabled = false;
		
		// The nav's animator is set to the one whose controller was just swapped, so that
		// SetCharAnimState drives the new animation.
		_nav.mAnimator = mDemianObj.GetComponentInChildren<Animator>();

		_nav.SetCharAnimState("UP_idle");

		if(mState == "PROLOGUE_DEMIAN"){
			csBGMManager.PlayEffect("sound_7_04_cgeffex_dungeon_gates");
			// In the prologue only, the nav also gets the character controller that was turned off
			// above.
			_nav.mPlayerController = mDemianObj.GetComponentInChildren<csCharacterController>();
			_nav.MoveAndShowDirection(new Vector2(5,8),"DOWN",this,"Pro_Anim_1");
		}
	}
}
