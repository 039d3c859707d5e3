/*
 * Plays Sue's prologue on this map as a chain of tag steps in Listener. The player is hidden and
 * Sue is spawned; the camera arrival starts the dialogue. Priscilla is spawned partway through,
 * and the two trade lines with scripted animations. Priscilla's magic plays an effect object that
 * reports back with its own tag, after which Sue disappears and control returns to the player.
 * Delays use Invoke with wrapper methods named after the tags.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_7_1_Sue : csEventTileMapBase
{
	public GameObject 	mSueStartPos;

	public GameObject 	mPrStartPos;


	/// <summary>
	/// Scene effect object. Prologue_Sue_10_1 activates it and gives it this listener and the tag
	/// Prologue_Sue_10.
	/// </summary>
	public GameObject	mEffectObj;
	
	/// <summary>
	/// Sue instance from CreateSue, used by steps 3, 6, 8 and 10.
	/// </summary>
	GameObject 			mSueObj;
	/// <summary>
	/// Priscilla instance from CreatePriscilla. It exists only after Prologue_Sue_2_1 and is used
	/// in step 9.
	/// </summary>
	GameObject 			mPriObj;

	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		if ( _tag == "PROLOGUE_SUE_Start" )
		{
			// The player stays hidden until Prologue_Sue_12 reactivates it.
			mPlayController.mPlayerObject.SetActive ( false );
			CreateSue();
		}
		else if ( _tag == "Prologue_Sue_1" )
		{
			mPlayController.ShowCharacterMessagePopup ( LO.String("text_7_7_1"), "ui_gameplay_sue1_smile", this, "Prologue_Sue_2_1" );
		}
		else if ( _tag == "Prologue_Sue_2_1" )
		{
			// Priscilla appears here, and her first line waits 0.5 s through Invoke of
			// Prologue_Sue_2.
			CreatePriscilla();
			Invoke( "Prologue_Sue_2", 0.5f );
		}
		else if ( _tag == "Prologue_Sue_2" )
		{
			mPlayController.ShowCharacterMessagePopup ( LO.String("text_7_7_2"), "ui_gameplay_priscilla1_basic", this, "Prologue_Sue_3" );
		}
		else if ( _tag == "Prologue_Sue_3" )
		{
			csBGMManager.PlayEffect("sound_8_23_watch_drop");
			mSueObj.GetComponent<csCharacterNav>().SetCharAnimState ( "ReadStatnd" );
			mPlayController.ShowCharacterMessagePopup ( LO.String("text_7_7_3"), "ui_gameplay_sue1_smile", this, "Prologue_Sue_4" );
		}
		else if ( _tag == "Prologue_Sue_4" )
		{
			Invoke( "Prologue_Sue_5", 0.5f );
		}
		else if ( _tag == "Prologue_Sue_5" )
		{
			mPlayController.ShowCharacterMessagePopup ( LO.String("text_7_7_4"), "ui_gameplay_priscilla1_basic", this, "Prologue_Sue_6" );
		}
		else if ( _tag == "Prologue_Sue_6" )
		{
			mSueObj.GetComponent<csCharacterNav>().SetCharAnimState ( "Pickup" );

			List<ConversationData> aDataContainer = new List<ConversationData>();
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_7_5"), "ui_gameplay_sue1_smile" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_7_6"), "ui_gameplay_priscilla1_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_7_7"), "ui_gameplay_sue1_smile" ) );
			mPlayController.ShowCharacterUserMessagePopup( aDataContainer, this, "Prologue_Sue_7" );
		}
		else if ( _tag == "Prologue_Sue_7" )
		{
			List<ConversationData> aDataContainer = new List<ConversationData>();
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_7_8"), "ui_gameplay_priscilla1_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_7_9"), "ui_gameplay_priscilla1_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_7_10"), "ui_gameplay_sue1_sneaky" ) );
			mPlayController.ShowCharacterUserMessagePopup( aDataContainer, this, "Prologue_Sue_8" );
		}
		else if ( _tag == "Prologue_Sue_8" )
		{
			mSueObj.GetComponent<csCharacterNav>().SetCharAnimState ( "UP_idle" );

			List<ConversationData> aDataContainer = new List<ConversationData>();
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_7_11"), "ui_gameplay_priscilla1_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_7_12"), "ui_gameplay_sue1_smile" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_7_13"), "ui_gameplay_sue1_sneaky" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_basic" ) );
			mPlayController.ShowCharacterUserMessagePopup( aDataContainer, this, "Prologue_Sue_9" );
		}
		else if ( _tag == "Prologue_Sue_9" )
		{
			csBGMManager.PlayEffect("sound_0_53_richerlandtv_magic");
			mPriObj.GetComponent<csCharacterNav>().SetCharAnimState ( "Magic" );
			// The effect appears 0.4 s after the Magic animation starts.
			Invoke( "Prologue_Sue_10_1", 0.4f );

		}
		else if ( _tag == "Prologue_Sue_10_1" )
		{
			mEffectObj.SetActive ( true );
			// The effect component is handed this map as listener and Prologue_Sue_10 as its tag,
			// so the chain continues from the effect, not from a popup callback.
			mEffectObj.GetComponent<csEvent_Effect>().mListener = this;
			mEffectObj.GetComponent<csEvent_Effect>().mTag = "Prologue_Sue_10";
		}
		else if ( _tag == "Prologue_Sue_10" )
		{
			// Sue is hidden along with the effect, so only Priscilla remains on screen for her
			// last line.
			mSueObj.SetActive (false );
			mEffectObj.SetActive (false );
			mPlayController.ShowCharacterMessagePopup ( LO.String("text_7_7_14"), "ui_gameplay_priscilla1_spooky", this, "Prologue_Sue_11" );
		}
		else if ( _tag == "Prologue_Sue_11" )
		{
			mPlayController.EnableBlackCoverUnderUI( this, "Prologue_Sue_12" );
		}
		else if ( _tag == "Prologue_Sue_12" )
		{
			mPlayController.ShowMask();
			mPlayController.SettingEnableKeyPad( true );
			mPlayController.ShowKeyPad();
			// Passes no listener and no tag, so no step follows the camera move.
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( mPlayController.mPlayerObject, 200f, null, null );
			mPlayController.mPlayerObject.SetActive(true);
			// Ends the prologue state and sends the player through a forced map move facing
			// UP_idle.
			mInfoController.SetStringData ("CURRENT_ENDING_STATE_LEVEL", "PlayGame" );
			mPlayController.CompulsionMapMove ( new Vector2(6f, 1f), "UP_idle", new Vector2(24f, 25f) );
		}
	}

	void Prologue_Sue_2()
	{
		Listener ( "Prologue_Sue_2" );
	}

	void Prologue_Sue_5()
	{
		Listener ( "Prologue_Sue_5" );
	}

	void Prologue_Sue_10_1()
	{
		Listener ( "Prologue_Sue_10_1" );
	}

	void Prologue_Sue_10()
	{
		Listener ( "Prologue_Sue_10" );
	}

	/// <summary>
	/// Spawns DemianSueBase under the map container and binds it to this map's tile controller and
	/// start tile. It disables the character controller, plays Read, and has the camera report
	/// Prologue_Sue_1 on arrival.
	/// </summary>
	void CreateSue()
	{
		csPlayGameController aPlayGameController = mPlayObject.GetComponent<csPlayGameController> ();
		
		mSueObj = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "DemianSueBase" );
		mSueObj.transform.parent = aPlayGameController.mMapContainer.transform;
		
		csCharacterNav aSueChar = mSueObj.GetComponent<csCharacterNav> ();
		aSueChar.mTileController = this.gameObject.GetComponent<csTileController> ();
		
		aSueChar.mStartPosition = mSueStartPos;		
		mSueObj.transform.position = mSueStartPos.transform.position;
		
		mSueObj.GetComponentInChildren<csCharacterController> ().enabled = false;
		aSueChar.mAnimator = mSueObj.GetComponentInChildren<Animator> ();
		aSueChar.SetCharAnimState ( "Read" );

		mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( mSueObj, 2f, this, "Prologue_Sue_1" );
	}

	/// <summary>
	/// Spawns Priscilla with the Priscilla_Adult animator facing down and plays the fade sound. The
	/// camera stays on Sue, and the tag Not starts no step.
	/// </summary>
	void CreatePriscilla()
	{
		csPlayGameController aPlayGameController = mPlayObject.GetComponent<csPlayGameController> ();
		
		mPriObj = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "DemianPriscillaBase" );
		Animator aAnimComponent = mPriObj.GetComponentInChildren<Animator> ();
		aAnimComponent.runtimeAnimatorController = Resources.Load ( "images/object_animation/character_priscilla/Priscilla_Adult" ) as RuntimeAnimatorController;
		mPriObj.transform.parent = aPlayGameController.mMapContainer.transform;
		
		csCharacterNav aPrChar = mPriObj.GetComponent<csCharacterNav> ();
		aPrChar.mTileController = this.gameObject.GetComponent<csTileController> ();
		
		aPrChar.mStartPosition = mPrStartPos;		
		mPriObj.transform.position = mPrStartPos.transform.position;
		
		mPriObj.GetComponentInChildren<csCharacterController> ().enabled = false;
		aPrChar.mAnimator = mPriObj.GetComponentInChildren<Animator> ();

		aPrChar.SetCharAnimState ( "DOWN_idle" );

		csBGMManager.PlayEffect("sound_5_13_fade_in_fade_out");
		mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( mSueObj, 2f, this, "Not" );
	}
}
