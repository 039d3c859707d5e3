/*
 * Plays two scripted cutscenes on this map, each as a chain of tags passed back into Listener.
 * Popups, black covers and character moves are given this object and the next tag, and call
 * Listener with it when they finish; timed gaps use Invoke on small private wrappers that forward
 * a fixed tag. "Animation_1_Start" runs Anim_1 to Anim_13: dialogue, footsteps, a spawned dad who
 * walks in and is swapped for a seated dad behind a black cover, then control is handed back and
 * the map changes. "Animation_2_Start" runs Anim_2_1 to Anim_2_3 and also ends in a map change.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_5_3_Animation_1 : csEventTileMapBase {

	public GameObject	mDemianSitObj;

	public GameObject	mDadSitObj;

	public GameObject	mDadStartPos;

	public GameObject	mDemian_2_Obj;

	/// <summary>
	/// Dad character spawned by CreateDad for Anim_5 to Anim_7; Anim_8 destroys it.
	/// </summary>
	private GameObject	mDadObject;

	public csTileMap_5_3_Animation_1(){
	}

	public override void CustomStart(){
		base.CustomStart();
	}

	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ){
		base.Listener( _tag, _info );

		// Both start tags are sent by csTileMap_5_3_Controller, which picks one from the saved
		// ending state.
		if(_tag == "Animation_1_Start"){
			csBGMManager.PlayBGM("BGM_Mozart_Piano_Concerto_No23_In_A_Major_K488_Adagio");
			mDemianSitObj.SetActive(true);
			// Invoke finds the method by name and can't pass a tag, so the wrappers at the bottom
			// exist only to forward their tag; renaming one of them silently breaks the chain.
			Invoke("Anim_1",1.0f);
		}

		else if(_tag == "Anim_1"){
			List<ConversationData> _data = new List<ConversationData>();

			_data.Add(ConversationData.CreateData(  LO.SysString("sys_event_c2")  ,"ui_gameplay_demian4_basic"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_1")  ,"ui_gameplay_demian4_smile"));
			
			mPlayController.ShowCharacterUserMessagePopup(_data,this,"Anim_2");
		}

		else if(_tag == "Anim_2"){
			// The music is stopped before the footsteps effect, which Anim_3 stops again three
			// seconds later.
			csBGMManager.CompusionStopBGM();
			csBGMManager.PlayEffect("sound_2_11_footsteps");
			Invoke("Anim_3",3.0f);
		}

		else if(_tag == "Anim_3"){
			csBGMManager.StopEffect("sound_2_11_footsteps");
			mPlayController.ShowCharacterMessagePopup( LO.SysString("sys_event_c1" ) ,"ui_gameplay_demian4_upset"  ,this, "Anim_4" );
		}

		else if(_tag == "Anim_4"){
			// CreateDad goes on to Anim_5 itself, so this branch only spawns.
			CreateDad();
		}

		else if(_tag == "Anim_5"){
			
			List<ConversationData> _data = new List<ConversationData>();
			
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_2")  ,"ui_gameplay_theophilus_basic"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_3")  ,"ui_gameplay_demian4_upset"));
			
			mPlayController.ShowCharacterUserMessagePopup(_data,this,"Anim_6");
		}

		else if(_tag == "Anim_6"){
			// The dad walks to tile (4,7) and faces UP; the nav calls back with Anim_7 when he
			// arrives.
			mDadObject.GetComponent<csCharacterNav>().MoveAndShowDirection( new Vector2(4,7),"UP" , this , "Anim_7" );
		}

		else if(_tag == "Anim_7"){
			mPlayController.EnableBlackCoverUnderUI( this, "Anim_8" );
		}

		else if(_tag == "Anim_8"){
			// Under the black cover the walking dad is removed and the seated dad object takes his
			// place, so the swap isn't seen.
			Destroy(mDadObject);
			mDadSitObj.SetActive(true);
			mPlayController.DisableBlackCoverUnderUI(this,"Anim_9");
		}

		else if(_tag == "Anim_9"){

			List<ConversationData> _data = new List<ConversationData>();

			_data.Add(ConversationData.CreateData(  LO.SysString("sys_event_c2") ,"ui_gameplay_theophilus_pathetic"));
			_data.Add(ConversationData.CreateData(  LO.SysString("sys_event_c1")  ,"ui_gameplay_demian4_upset"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_4")  ,"ui_gameplay_theophilus_pathetic"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_5")  ,"ui_gameplay_demian4_upset"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_6")  ,"ui_gameplay_theophilus_smile"));
			_data.Add(ConversationData.CreateData(  LO.SysString("sys_event_c1")	,"ui_gameplay_demian4_upset"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_7")  ,"ui_gameplay_theophilus_sneaky"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_8")  ,"ui_gameplay_demian4_upset"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_9")  ,"ui_gameplay_theophilus_smile"));
			_data.Add(ConversationData.CreateData(  LO.SysString("sys_event_c1")  ,"ui_gameplay_demian4_upset"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_3")  ,"ui_gameplay_demian4_smile"));

			mPlayController.ShowCharacterUserMessagePopup(_data,this,"Anim_10");
		}

		else if(_tag == "Anim_10"){
			mPlayController.EnableBlackCoverUnderUI(this,"Anim_11");
		}

		else if(_tag == "Anim_11"){
			mPlayController.ShowCharacterMessagePopup(LO.String("text_5_3_11"),"ui_gameplay_theophilus_smile",this,"Anim_12");
		}

		else if(_tag == "Anim_12"){
			// Goes straight on to Anim_13 with no delay or popup between them.
			Listener("Anim_13",null);
		}

		else if(_tag == "Anim_13"){
			// Restores the player's input and character, records the success flag, then moves to
			// another map. The two vectors are passed as given: (2,1) with "UP", and (24,4).
			mPlayController.ShowMask();
			mPlayController.SettingEnableKeyPad(true);
			mPlayController.ShowKeyPad();
			mInfoController.SetStringData("Map_2_1_Animation_Type_1_Success" , "Y");
			mCharController.gameObject.SetActive(true);
			mPlayController.CompulsionMapMove( new Vector2(2,1),"UP" , new Vector2(24,4)  );
		}
		else if (_tag == "Animation_2_Start"){
			mDemian_2_Obj.SetActive(true);
			mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c2") ,"ui_gameplay_demian5_basic" ,this,"Anim_2_1");
		}
		else if (_tag == "Anim_2_1"){
			// An immediate callback that only waits three seconds before the Anim_2_2 dialogue.
			Invoke("Anim_2_2",3);
		}
		else if (_tag == "Anim_2_2")
		{
			List<ConversationData> _data = new List<ConversationData>();

			_data.Add(ConversationData.CreateData(  LO.SysString("sys_event_c1") ,"ui_gameplay_demian5_upset"));
			_data.Add(ConversationData.CreateData(  LO.String("text_5_3_10")  ,"ui_gameplay_theophilus_pain"));

			mPlayController.ShowCharacterUserMessagePopup(_data,this,"Anim_2_3");

		}

		else if (_tag == "Anim_2_3"){
			mPlayController.CompulsionMapMove( new Vector2(7,2) , "DOWN" , new Vector2(5,6));
		}
	}

	private void Anim_1(){
		Listener("Anim_1",null);
	}

	private void Anim_3(){
		Listener("Anim_3",null);
	}

	private void Anim_2_2(){
		Listener("Anim_2_2",null);
	}

	/// <summary>
	/// Spawns the dad from the "DemianDadBase" prefab under the map container, at mDadStartPos,
	/// facing up. It returns at once if a dad already exists, so a repeated Anim_4 neither spawns a
	/// second copy nor replays Anim_5.
	/// </summary>
	private void CreateDad()
	{
		if(mDadObject != null){
			return;
		}
		
		csPlayGameController _control = mPlayObject.GetComponent<csPlayGameController>();
		
		mDadObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianDadBase");
		mDadObject.transform.parent = _control.mMapContainer.transform;
		csCharacterNav _nav = mDadObject.GetComponent<csCharacterNav>();
		_nav.enabled = true;
		// The nav is given this map's tile controller and start marker; Anim_6 moves the dad on
		// these tiles.
		_nav.mTileController = gameObject.GetComponent<csTileController>();
		_nav.mStartPosition = mDadStartPos;
		mDadObject.transform.position = mDadStartPos.transform.position;
		_nav.SetCharAnimState("UP_idle");

		Listener("Anim_5", null);
	}
}
