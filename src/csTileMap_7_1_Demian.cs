/*
 * Runs Demian's scripted scenes on this map as a chain of string tags handled by Listener,
 * covering the prologue, ending 2 and ending 3. Each step starts one action on the play
 * controller, on Demian, or on a Unity Invoke timer, and passes along the tag of the next step, so
 * the branches run in the order the tags name. CreateDemian spawns the character and uses the
 * ending state read in CustomStart to pick the animator and the camera callback that opens the
 * prologue or ending 2 chain. Timed steps go through small parameterless methods because Invoke
 * calls a method by its name.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_7_1_Demian : csEventTileMapBase
{
	/// <summary>
	/// Spawn tile for Demian. The Demian_Ending_2 step overwrites it with
	/// mDemian_Ending_2_Start_Pos, so it holds the prologue position only until that step runs.
	/// </summary>
	public GameObject	mProDemian_Start_Pos;

	public GameObject	mDemian_Ending_2_Start_Pos;
	public GameObject mDemian_Ending_3_Obj;



	/// <summary>
	/// Set by CreateDemian and dereferenced by every later prologue and ending 2 step, so those
	/// tags must not arrive before CreateDemian has run.
	/// </summary>
	GameObject 			mDemianObj;
	/// <summary>
	/// Read once at start. CreateDemian starts a chain only when this is PROLOGUE_DEMIAN or
	/// Demian_Ending_2; any other value spawns Demian with no follow-up tag.
	/// </summary>
	string 				mState 			= string.Empty;

	public override void CustomStart()
	{
		base.CustomStart ();
		mState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
	}

	/// <summary>
	/// Each branch performs one step and names the next tag. A tag that matches no branch does
	/// nothing.
	/// </summary>
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null )
	{
		if ( _tag == "Demian_Pro_Start" )
		{
			CreateDemian ();
		}
		else if ( _tag == "Demian_Pro_Anim_1" )
		{
			mDemianObj.GetComponent<csCharacterNav> ().MoveAndShowDirection ( new Vector2(13f, 8f), "UP", this, "Demian_Pro_Anim_2" );
		}
		else if ( _tag == "Demian_Pro_Anim_2" )
		{
			mPlayController.ShowCharacterMessagePopup ( LO.String("text_7_1_1"), "ui_gameplay_demian1_basic", this, "Demian_Pro_Anim_3" );
		}
		else if ( _tag == "Demian_Pro_Anim_3" )
		{
			csBGMManager.PlayEffect("sound_6_01_sue_laughs");
			mDemianObj.GetComponent<csCharacterNav>().SetCharAnimState("DOWN_idle");
			// Continues through Demian_Pro_CharDir after 0.5 s, which plays DoriDori and reaches
			// Demian_Pro_Anim_4 0.8 s later, so the popup opens 1.3 s after this step.
			Invoke( "Demian_Pro_CharDir", 0.5f );
		}
		else if ( _tag == "Demian_Pro_Anim_4" )
		{
			List<ConversationData> aDataContainer = new List<ConversationData>();
			aDataContainer.Add( ConversationData.CreateData( LO.SysString("sys_event_c1"), "ui_gameplay_demian1_hate" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.SysString("sys_event_q2"), "ui_gameplay_demian1_basic" ) );

			mPlayController.ShowCharacterUserMessagePopup( aDataContainer, this, "Demian_Pro_Anim_5" );
		}
		else if ( _tag == "Demian_Pro_Anim_5" )
		{
			mDemianObj.GetComponent<csCharacterNav>().MoveAndShowDirection ( new Vector2(13f, 6f), "UP", this, "Demian_Pro_Anim_6" );
		}
		else if ( _tag == "Demian_Pro_Anim_6" )
		{
			// Demian is hidden, not destroyed, before the screen goes dark. The cover's callback
			// then returns control to the player.
			mDemianObj.SetActive ( false );
			mPlayController.EnableBlackCoverUnderUI( this, "Demian_Pro_Anim_7" );
		}
		else if ( _tag == "Demian_Pro_Anim_7" )
		{
			mPlayController.ShowMask();
			mCharController.gameObject.SetActive(true);

			mPlayController.CompulsionMapMove( new Vector2(1f, 3f), "UP", new Vector2(6f, 9f) );
			mPlayController.SettingEnableKeyPad( true );
			mPlayController.ShowKeyPad();
			// The callback tag Not names no branch here, so the prologue chain ends at this step.
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( mCharController.gameObject, 200f, this, "Not" );
		}
		else if ( _tag == "Demian_Ending_2" )
		{
			// Points CreateDemian at the ending 2 position by replacing the prologue start field.
			// The change stays for any later CreateDemian call.
			mProDemian_Start_Pos = mDemian_Ending_2_Start_Pos;
			CreateDemian ();
		}
		else if ( _tag == "Demian_Ending_2_1" )
		{
			mDemianObj.GetComponent<csCharacterNav>().MoveAndShowDirection( new Vector2(13f, 10f), "DOWN", this, "Demian_Ending_2_2" );
		}
		else if ( _tag == "Demian_Ending_2_2" )
		{
			List<ConversationData> aDataContainer = new List<ConversationData>();
			aDataContainer.Add( ConversationData.CreateData( LO.SysString("sys_event_c1"), "ui_gameplay_demian2_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_3_10"), "ui_gameplay_demian2_hate" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.SysString("sys_event_c2"), "ui_gameplay_demian2_smile" ) );
			mPlayController.ShowCharacterUserMessagePopup( aDataContainer, this, "Demian_Ending_2_3" );
		}
		else if ( _tag == "Demian_Ending_2_3" )
		{
			csBGMManager.PlayEffect ( "sound_7_01_duckduckpony_gun_reload" );
			mPlayController.EnableBlackCoverUnderUI( this, "Demian_Ending_2_4" );
		}
		else if ( _tag == "Demian_Ending_2_4" )
		{
			mPlayController.ShowImage( "Atlas_UI_Image_1", "ui_ending_im2", this, "Demian_Ending_2_5" );
			csPlayerSecure.GetInstance().SetString("Album_Image_5","Y");
		}
		else if ( _tag == "Demian_Ending_2_5" )
		{
			csBGMManager.PlayEffect ( "sound_7_02_shades_gun_pistol" );
			Invoke( "Demian_Ending_2_6", 0.8f );
		}
		else if ( _tag == "Demian_Ending_2_6" )
		{
			mPlayController.ShowEndingLabel ( "Bad" );
			// One second after the Bad label, END loads scene index 0 and leaves this map.
			Invoke( "END", 1f );
		}
		else if ( _tag == "Demian_Ending_3" )
		{
			// Ending 3 shows a Demian object already placed in the scene instead of spawning one.
			mDemian_Ending_3_Obj.SetActive ( true );

			List<ConversationData> aDataContainer = new List<ConversationData>();
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_4_1"), "ui_gameplay_demian2_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_4_2"), "ui_gameplay_demian2_basic" ) );
			aDataContainer.Add( ConversationData.CreateData( LO.String("text_7_4_3"), "ui_gameplay_demian2_hate" ) );
			mPlayController.ShowCharacterUserMessagePopup( aDataContainer, this, "Demian_Ending_3_1" );
		}
		else if ( _tag == "Demian_Ending_3_1" )
		{
			mPlayController.EnableBlackCoverUnderUI( this, "Demian_Ending_3_2" );
		}
		else if ( _tag == "Demian_Ending_3_2" )
		{
			List<StoryData> aDataContainer = new List<StoryData> ();

			StoryData aItem = new StoryData();
			// Reads the state again rather than using mState. Demian_Ending_3 and Demian_Ending_5
			// each choose an image and an album flag; any other value leaves the image name unset
			// and unlocks nothing.
			string aState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");

			aItem.mMessageContainer.Add ( csUIStringConverter.StringKeyMessage("StringKeyMessage55") + ": " + LO.String("text_7_4_4") );
			aItem.mMessageContainer.Add ( "???: " + LO.String("text_7_4_5") );
			aItem.mMessageContainer.Add ( csUIStringConverter.StringKeyMessage("StringKeyMessage55") + ": " + LO.String("text_7_4_6") );
			aItem.mMessageContainer.Add ( "???: " + LO.String("text_7_4_7") );

			if ( aState == "Demian_Ending_3" )
			{
				aItem.mImageFileName = "ui_ending_im7_1";
				csPlayerSecure.GetInstance().SetString("Album_Image_6","Y");
			}
			else if ( aState == "Demian_Ending_5" )
			{
				aItem.mImageFileName = "ui_ending_im7_2";
				csPlayerSecure.GetInstance().SetString("Album_Image_9","Y");
			}

			aItem.mAtlasFileName = "Atlas_UI_Image_2";
			aDataContainer.Add( aItem );
			mPlayController.ShowStoryPopup( aDataContainer, this, "Demian_Ending_3_3" );
		}
		else if ( _tag == "Demian_Ending_3_3" )
		{
			mPlayController.CompulsionMapMove( new Vector2(7f, 2f), "UP", new Vector2(5f, 6f) );
		}
	}

	void Demian_Pro_CharDir()
	{
		mDemianObj.GetComponent<csCharacterNav>().SetCharAnimState("DoriDori");
		Invoke("Demian_Pro_Anim_4", 0.8f );
	}

	void Demian_Pro_Anim_4()
	{
		Listener ( "Demian_Pro_Anim_4" );
	}

	void Demian_Ending_2_6()
	{
		Listener ( "Demian_Ending_2_6" );
	}

	void END()
	{
		Application.LoadLevel( 0 );
	}

	/// <summary>
	/// Spawns DemianBase under the map container, binds it to this map's tile controller and start
	/// tile, and disables its character controller so only scripted steps move it.
	/// </summary>
	void CreateDemian()
	{
		csPlayGameController aPlayGameController = mPlayObject.GetComponent<csPlayGameController> ();

		mDemianObj = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ( "DemianBase" );
		mDemianObj.transform.parent = aPlayGameController.mMapContainer.transform;
		
		csCharacterNav aDemianChar = mDemianObj.GetComponent<csCharacterNav> ();
		aDemianChar.mTileController = this.gameObject.GetComponent<csTileController> ();
		
		aDemianChar.mStartPosition = mProDemian_Start_Pos;		
		mDemianObj.transform.position = mProDemian_Start_Pos.transform.position;
		
		mDemianObj.GetComponentInChildren<csCharacterController> ().enabled = false;
		aDemianChar.mAnimator = mDemianObj.GetComponentInChildren<Animator>();

		if ( mState == "PROLOGUE_DEMIAN" )
		{
			mDemianObj.GetComponentInChildren<Animator> ().runtimeAnimatorController = Resources.Load ( "images/object_animation/character_demian/Anim/Demian_mask" ) as RuntimeAnimatorController;
			aDemianChar.SetCharAnimState ( "UP_idle" );
			// The camera moves to Demian and reports Demian_Pro_Anim_1, which starts the walk to
			// (13, 8).
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( mDemianObj, 2f, this, "Demian_Pro_Anim_1" );
		}
		else if ( mState == "Demian_Ending_2" )
		{
			mDemianObj.GetComponentInChildren<Animator> ().runtimeAnimatorController = Resources.Load ( "images/object_animation/character_demian/Anim/Demian_face" ) as RuntimeAnimatorController;
			aDemianChar.SetCharAnimState ( "DOWN_idle" );
			// Ending 2 uses the face animator and faces down. The camera callback starts
			// Demian_Ending_2_1.
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( mDemianObj, 200f, this, "Demian_Ending_2_1" );
		}
	}

	
}
