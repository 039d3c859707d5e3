/*
 * Plays Demian's ending 4 through tags that run back into Listener. "Demian_Pro_Start" spawns
 * Demian with the face animator, and only when the ending state read in CustomStart is
 * "Demian_Ending_4" does he walk to (5,8) and start the Ending_4_1 to Ending_4_8 chain. The chain
 * runs dialogue, a door sound and turn, a head-shake, a black cover, and an ending image that
 * unlocks an album entry, and it ends on the ending-4 label.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_5_3_DemianEnding : csEventTileMapBase
{
	public GameObject mDemian_Ending_4_StartPos;

	GameObject mDemianObj;

	/// <summary>
	/// Ending state captured in CustomStart; CreateDemian reads it to decide whether Demian walks,
	/// and without the walk the chain never starts.
	/// </summary>
	string mState = string.Empty;

	public override void CustomStart(){
		base.CustomStart();
		mState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
	}

	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ){
		if (_tag == "Demian_Pro_Start")
		{
			CreateDemian();
		}
		else if (_tag == "Ending_4_1"){
			List<ConversationData> _data = new List<ConversationData>();
			
			_data.Add(ConversationData.CreateData(  LO.SysString("sys_event_gotit2")  ,"ui_gameplay_demian2_hate"));
			_data.Add(ConversationData.CreateData(  LO.String("text_7_2_1")  ,"ui_gameplay_demian2_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(_data,this,"Ending_4_2");
		}
		else if (_tag == "Ending_4_2")
		{
			csBGMManager.PlayEffect("sound_7_05_metal_door_close");
			// Half a second after the door sound, Demian_4_Dir turns Demian to face down and goes
			// straight on to Ending_4_3.
			Invoke("Demian_4_Dir",0.5f);
		}
		else if (_tag == "Ending_4_3"){
			List<ConversationData> _data = new List<ConversationData>();
			
			_data.Add(ConversationData.CreateData(  LO.SysString("sys_event_gotit2")  ,"ui_gameplay_demian2_angry"));
			_data.Add(ConversationData.CreateData(  LO.String("text_7_6_1")  ,"ui_gameplay_demian2_angry"));
			_data.Add(ConversationData.CreateData(  LO.String("text_7_6_2")  ,"ui_gameplay_demian2_angry"));
			_data.Add(ConversationData.CreateData(  LO.String("text_7_6_3")  ,"ui_gameplay_unknown_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(_data,this,"Ending_4_4");
		}
		else if (_tag == "Ending_4_4"){
			// Plays the "doridori" animation state, then waits 0.8 s before the next popup.
			mDemianObj.GetComponent<csCharacterNav>().SetCharAnimState("doridori");
			Invoke("Ending_4_5",0.8f);
		}
		else if (_tag == "Ending_4_5"){
			mPlayController.ShowCharacterMessagePopup( LO.String("text_7_6_4"),"ui_gameplay_demian2_hate",this, "Ending_4_6" );
		}
		else if (_tag == "Ending_4_6"){
			mPlayController.EnableBlackCoverUnderUI( this, "Ending_4_7" );
		}
		else if (_tag == "Ending_4_7")
		{
			mPlayController.ShowImage("Atlas_UI_Image_1","ui_ending_im3",this,"Ending_4_8");
			// Sets "Album_Image_8" to "Y" through csPlayerSecure in the same step that shows the
			// ending image.
			csPlayerSecure.GetInstance().SetString("Album_Image_8","Y");
		}
		else if (_tag == "Ending_4_8"){
			// No callback tag is passed, so the chain stops here.
			mPlayController.ShowEnding_4_Label();
		}
	}

	private void Demian_4_Dir()
	{
		mDemianObj.GetComponent<csCharacterNav>().SetCharAnimState("DOWN_idle");
		Listener("Ending_4_3",null);
	}

	private void Ending_4_5()
	{
		Listener("Ending_4_5",null);
	}

	/// <summary>
	/// Spawns "DemianBase" under the map container at the ending start marker and replaces its
	/// animator controller with the face variant. The cast throws if the loaded asset isn't a
	/// RuntimeAnimatorController. The spawned copy's own character controller is switched off
	/// before any scripted move.
	/// </summary>
	private void CreateDemian(){

		csPlayGameController _control = mPlayObject.GetComponent<csPlayGameController>();
		
		mDemianObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "DemianBase" );
		mDemianObj.GetComponentInChildren<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("images/object_animation/character_demian/Anim/Demian_face");
		mDemianObj.transform.parent = _control.mMapContainer.transform;
		csCharacterNav _nav = mDemianObj.GetComponent<csCharacterNav>();
		
		_nav.mTileController = gameObject.GetComponent<csTileController>();
		_nav.mStartPosition = mDemian_Ending_4_StartPos;
		
		mDemianObj.transform.position = mDemian_Ending_4_StartPos.transform.position;
		
		mDemianObj.GetComponentInChildren<csCharacterController>().enabled = false;

		_nav.SetCharAnimState("UP_idle");

		if(mState == "Demian_Ending_4"){
			_nav.MoveAndShowDirection(new Vector2(5,8),"UP",this,"Ending_4_1");
		}
	}
}
