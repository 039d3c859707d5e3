/*
 * Plays Priscilla's prologue and her third ending on this map as tag steps in Listener, each
 * naming the next tag or scheduling it with Invoke. The prologue hides the player, spawns
 * Priscilla with CreatePrscilla, runs her lines and walk, then restores the player and writes
 * PlayGame as the ending state. The ending uses Demian, Sue and a third object that are already
 * placed in the scene, shows a two-page story, and returns the player to a conversation and a
 * forced map move.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_7_1_Priscilla : csEventTileMapBase
{
	public GameObject	mPr_StartPos;


	public GameObject mEnding_3_DemianObj;
	public GameObject mEnding_3_SueObj;
	public GameObject mEnding_3_IObj;

	
	/// <summary>
	/// Set only by CreatePrscilla. The prologue steps Pro_3 through Pro_6 dereference it.
	/// </summary>
	GameObject 			mPriscillaObj;
	/// <summary>
	/// Read at start. CreatePrscilla schedules the prologue only when this equals
	/// PROLOGUE_PRISCILLA.
	/// </summary>
	string 				mState 			= string.Empty;

	public override void CustomStart()
	{
		base.CustomStart ();
		mState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
	}

	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		if ( _tag == "PROLOGUE_PRISCILLA_Start" )
		{
			// The player is hidden for the whole prologue and reactivated only through the camera
			// retarget and map move in Pro_7.
			mPlayController.mPlayerObject.SetActive ( false );
			CreatePrscilla();
		}
		else if ( _tag == "Pro_1" )
		{
			mPlayController.ShowCharacterMessagePopup ( LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_spooky", this, "Pro_2" );
		}
		else if ( _tag == "Pro_2" )
		{
			// Pro_2 and Pro_3 each wait 0.5 s through Invoke of the same-named wrapper, so Pro_4's
			// popup follows the first popup by about 1 s.
			Invoke( "Pro_3", 0.5f );
		}
		else if ( _tag == "Pro_3" )
		{
			mPriscillaObj.GetComponent<csCharacterNav>().SetCharAnimState("UP_idle");
			Invoke( "Pro_4", 0.5f );
		}
		else if ( _tag == "Pro_4" )
		{
			mPlayController.ShowCharacterMessagePopup ( LO.SysString("sys_event_c2"), "ui_gameplay_priscilla1_spooky", this, "Pro_5" );
		}
		else if ( _tag == "Pro_5" )
		{
			mPriscillaObj.GetComponent<csCharacterNav>().MoveAndShowDirection ( new Vector2(13f, 6f), "UP", this, "Pro_6" );
		}
		else if ( _tag == "Pro_6" )
		{
			mPriscillaObj.SetActive(false);
			mPlayController.EnableBlackCoverUnderUI( this, "Pro_7" );
		}
		else if ( _tag == "Pro_7" )
		{
			mPlayController.ShowMask();
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( mPlayController.mPlayerObject, 100f, this, "Not" );
			mPlayController.SettingEnableKeyPad( true );
			mPlayController.ShowKeyPad();
			mPlayController.CompulsionMapMove( new Vector2(1f, 3f), "UP", new Vector2(5f, 9f) );
			// Moves the ending state off the prologue value, so a later CreatePrscilla on this
			// object would not replay the prologue.
			mInfoController.SetStringData( "CURRENT_ENDING_STATE_LEVEL", "PlayGame" );
		}
		else if ( _tag == "Priscilla_Ending_3" )
		{
			// Like the Demian map's ending 3, this uses a Demian already placed in the scene and
			// the same three lines.
			mEnding_3_DemianObj.SetActive ( true );

			List<ConversationData> aDataContainer = new List<ConversationData>();
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_4_1"), "ui_gameplay_demian2_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_4_2"), "ui_gameplay_demian2_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_4_3"), "ui_gameplay_demian2_hate" ) );
			mPlayController.ShowCharacterUserMessagePopup( aDataContainer, this, "Priscilla_Ending_3_1" );
		}
		else if ( _tag == "Priscilla_Ending_3_1" )
		{
			mPlayController.EnableBlackCoverUnderUI( this, "Priscilla_Ending_3_2" );
		}
		else if ( _tag == "Priscilla_Ending_3_2" )
		{
			List<StoryData> aDataContainer = new List<StoryData> ();

			// First page is Demian's four alternating lines with image ui_ending_im7_3. The second
			// page shows ui_ending_im9 with a single empty message.
			StoryData aDemian = new StoryData();


			aDemian.mImageFileName = "ui_ending_im7_3";
			aDemian.mAtlasFileName = "Atlas_UI_Image_2";
			aDemian.mMessageContainer.Add ( csUIStringConverter.StringKeyMessage("StringKeyMessage55") + ": " + LO.String("text_7_4_4") );
			aDemian.mMessageContainer.Add ( csUIStringConverter.StringKeyMessage("StringKeyMessage35") + ": " + LO.String("text_7_4_5") );
			aDemian.mMessageContainer.Add ( csUIStringConverter.StringKeyMessage("StringKeyMessage55") + ": " + LO.String("text_7_4_6") );
			aDemian.mMessageContainer.Add ( csUIStringConverter.StringKeyMessage("StringKeyMessage35") + ": " + LO.String("text_7_4_7") );


			StoryData aMovie = new StoryData();
			aMovie.mImageFileName = "ui_ending_im9";
			aMovie.mAtlasFileName = "Atlas_UI_Image_1";
			aMovie.mMessageContainer.Add (  string.Empty );

			
			aDataContainer.Add( aDemian );
			aDataContainer.Add( aMovie );
			mPlayController.ShowStoryPopup( aDataContainer, this, "Priscilla_Ending_3_3" );


			// Both album flags are set in the same step that opens the story popup.
			csPlayerSecure.GetInstance().SetString("Album_Image_18","Y");
			csPlayerSecure.GetInstance().SetString("Album_Image_19","Y");
		}
		else if ( _tag == "Priscilla_Ending_3_3" )
		{
			// Restores the player after the story: the aura is removed, the player faces down, Sue
			// and the third object appear, and the cover lifts before the final conversation.
			mPlayController.DestroyAura ();
			mPlayController.mPlayerObject.SetActive ( true );
			mPlayController.mPlayerObject.GetComponent<csCharacterNav> ().SetCharAnimState ( "DOWN_idle" );
			mEnding_3_IObj.SetActive ( true );
			mEnding_3_SueObj.SetActive ( true );
			mPlayController.DisableBlackCoverUnderUI( this, "Priscilla_Ending_3_4" );
		}
		else if ( _tag == "Priscilla_Ending_3_4" )
		{
			List<ConversationData> aDataContainer = new List<ConversationData>();
			aDataContainer.Add( ConversationData.CreateData (LO.String("text_7_11_29"), "ui_gameplay_sue1_smile" ) );
			aDataContainer.Add( ConversationData.CreateData (LO.String("text_7_11_30"), "ui_gameplay_ai_lol" ) );
			aDataContainer.Add( ConversationData.CreateData (LO.SysString("sys_event_c2"), "ui_gameplay_priscilla1_spooky" ) );
			aDataContainer.Add( ConversationData.CreateData (LO.String("text_7_11_31"), "ui_gameplay_priscilla1_sad" ) );
			aDataContainer.Add( ConversationData.CreateData (LO.String("text_7_11_32"), "ui_gameplay_ai_lol" ) );
			aDataContainer.Add( ConversationData.CreateData (LO.String("text_7_11_33"), "ui_gameplay_priscilla1_sad" ) );
			aDataContainer.Add( ConversationData.CreateData (LO.String("text_7_11_35"), "ui_gameplay_sue1_sneaky" ) );
			aDataContainer.Add( ConversationData.CreateData (LO.String("text_7_11_36"), "ui_gameplay_priscilla1_sad" ) );
			aDataContainer.Add( ConversationData.CreateData (LO.String("text_7_11_34"), "ui_gameplay_sue1_smile" ) );
			aDataContainer.Add( ConversationData.CreateData (LO.String("text_7_11_37"), "ui_gameplay_priscilla1_basic" ) );
			mPlayController.ShowCharacterUserMessagePopup( aDataContainer, this, "Priscilla_Ending_3_5" );
		}
		else if ( _tag == "Priscilla_Ending_3_5" )
		{
			// Last step. It has no callback tag, so the ending continues wherever the forced map
			// move leads.
			mPlayController.CompulsionMapMove( new Vector2(7f, 2f), "UP", new Vector2(4f, 5f) );

		}
	}

	void Pro_1()
	{
		Listener ( "Pro_1" );
	}

	void Pro_3()
	{
		Listener ( "Pro_3" );
	}

	void Pro_4()
	{
		Listener ( "Pro_4" );
	}

	/// <summary>
	/// Spawns DemianPriscillaBase under the map container with the Priscilla_Adult animator and
	/// binds it to this map's tile controller and start tile.
	/// </summary>
	void CreatePrscilla()
	{
		csPlayGameController aPlayGameController = mPlayObject.GetComponent<csPlayGameController> ();

		mPriscillaObj = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "DemianPriscillaBase" );
		mPriscillaObj.transform.parent = aPlayGameController.mMapContainer.transform;
		Animator aAnimComponent = mPriscillaObj.GetComponentInChildren<Animator> ();
		aAnimComponent.runtimeAnimatorController = Resources.Load ( "images/object_animation/character_priscilla/Priscilla_Adult" ) as RuntimeAnimatorController;

		csCharacterNav aPrChar = mPriscillaObj.GetComponent<csCharacterNav> ();
		aPrChar.mTileController = this.gameObject.GetComponent<csTileController> ();
		
		aPrChar.mStartPosition = mPr_StartPos;		
		mPriscillaObj.transform.position = mPr_StartPos.transform.position;

		if ( mState == "PROLOGUE_PRISCILLA" )
		{
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking> ().ChangeTarget ( mPriscillaObj, 100f, this, "Not" );
			// Both timers start together, so Arm_Down plays at 0.5 s and the first line (Pro_1)
			// appears 1 s after that.
			Invoke( "PrSetAnim", 0.5f );
			Invoke( "Pro_1", 1.5f );

		}
	}

	/// <summary>
	/// Looks the nav component up with GetComponentInChildren, while the other steps use
	/// GetComponent on the root object.
	/// </summary>
	void PrSetAnim()
	{
		mPriscillaObj.GetComponentInChildren<csCharacterNav> ().SetCharAnimState( "Arm_Down" );
	}	
}
