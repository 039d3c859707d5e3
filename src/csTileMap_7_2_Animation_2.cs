/*
 * Plays a cutscene between Demian and a priest through tags in Listener, which first passes every
 * tag to the base class. Demian's first scene object is swapped for a second one, a priest is
 * spawned by CreatePreist, and a long conversation follows. The priest then walks off and the
 * screen darkens. After a message, the keypad comes back and a forced map move ends the scene. Two
 * timed steps use Invoke on wrapper methods that call Listener with their own names.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_7_2_Animation_2 : csEventTileMapBase
{
	public GameObject	mDemianObj;
	/// <summary>
	/// Set by CreatePreist when the animation starts; Anim_2 and Anim_3 depend on it.
	/// </summary>
	GameObject 			mPriestObj;
	public GameObject	mDemianObj_2;
	public GameObject	mPriestStartPos;

	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		// The base class sees every tag before this class handles the ones it knows.
		base.Listener ( _tag, _info );

		if ( _tag == "Animation_1_Start" )
		{
			mDemianObj.SetActive ( true );
			CreatePreist ();
			Invoke( "Anim_1_1", 0.5f );
		}
		else if ( _tag == "Anim_1_1" )
		{
			mDemianObj.SetActive( false );
			mDemianObj_2.SetActive( true );
			// Demian's first object is shown for 0.5 s, then replaced by mDemianObj_2, and the
			// conversation opens 0.5 s later.
			Invoke( "Anim_1", 0.5f );
		}
		else if ( _tag == "Anim_1" )
		{
			// Nineteen lines alternating between Demian and the priest. Closing the popup sends
			// Anim_2.
			List<ConversationData> aDataContainer = new List<ConversationData>();
			aDataContainer.Add( ConversationData.CreateData( LO.SysString("sys_event_c1"),				"ui_gameplay_demian5_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_1"), 	 				"ui_gameplay_demian5_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_2"), 					"ui_gameplay_priest_smile" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_3"), 					"ui_gameplay_demian5_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_4"), 					"ui_gameplay_priest_smile" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_5"), 					"ui_gameplay_priest_smile" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_6"), 					"ui_gameplay_demian5_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_7"), 					"ui_gameplay_demian5_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_8"), 					"ui_gameplay_priest_smile" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_9"), 					"ui_gameplay_demian5_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_10"), 					"ui_gameplay_priest_smile" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_11"), 					"ui_gameplay_demian5_upset" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_12"), 					"ui_gameplay_demian5_upset" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_13"), 					"ui_gameplay_demian5_upset" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.SysString("sys_event_c1"),				"ui_gameplay_demian5_upset" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_14"), 					"ui_gameplay_priest_smile" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_15"), 					"ui_gameplay_priest_smile" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_16"), 					"ui_gameplay_demian5_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_2_17"), 					"ui_gameplay_demian5_basic" ) );

			mPlayController.ShowCharacterUserMessagePopup( aDataContainer, this, "Anim_2" );
		}
		else if ( _tag == "Anim_2" )
		{
			// The keypad is hidden while the priest walks to (5, 8) and is shown again only in
			// Anim_5.
			mPlayController.HideKeyPad();
			mPriestObj.GetComponent<csCharacterNav> ().MoveAndShowDirection ( new Vector2( 5f, 8f ), "DOWN", this, "Anim_3" );
		}
		else if ( _tag == "Anim_3" )
		{
			mPriestObj.SetActive ( false );
			mPlayController.EnableBlackCoverUnderUI( this, "Anim_4" );
		}
		else if ( _tag == "Anim_4" )
		{
			// The map's character object is reactivated behind the black cover before the closing
			// message.
			mCharController.gameObject.SetActive(true);
			mPlayController.ShowMessagePopup( LO.String("text_7_2_18"), this, "Anim_5" );
		}
		else if ( _tag == "Anim_5" )
		{
			mPlayController.ShowMask();
			mPlayController.SettingEnableKeyPad( true );
			mPlayController.ShowKeyPad();
			mPlayController.CompulsionMapMove ( new Vector2( 5f, 1f ), "DOWN", new Vector2(8f, 5f) );
		}
	}

	void Anim_1_1()
	{
		Listener ( "Anim_1_1" );
	}

	void Anim_1()
	{
		Listener ( "Anim_1" );
	}

	/// <summary>
	/// Spawns DemianPriestBase under the map container at mPriestStartPos, bound to this map's tile
	/// controller and facing right.
	/// </summary>
	void CreatePreist()
	{
		csPlayGameController aPlayGameController = mPlayObject.GetComponent<csPlayGameController> ();
		
		mPriestObj = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "DemianPriestBase" );
		mPriestObj.transform.parent = aPlayGameController.mMapContainer.transform;
		
		csCharacterNav aCharacterNav = mPriestObj.GetComponent<csCharacterNav> ();
		
		aCharacterNav.mTileController = this.gameObject.GetComponent<csTileController> ();
		
		aCharacterNav.mStartPosition = mPriestStartPos;		
		mPriestObj.transform.position = mPriestStartPos.transform.position;
		aCharacterNav.SetCharAnimState ( "RIGHT_idle" );
	}
}
