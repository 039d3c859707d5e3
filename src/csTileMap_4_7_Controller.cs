/*
 * Runs a scripted ending on this map as a chain of callbacks. CustomStart starts the chain only
 * when the stored ending state is "Priscilla_Ending_2". From then on, each camera move, walk,
 * popup or cover fade calls Listener back with the next tag, and that tag's branch starts the
 * following step. Timed steps use Invoke through small forwarding methods, because Invoke cannot
 * pass a tag. Sue is spawned mid-sequence and kept in mSueObj for later camera and animation
 * steps. The last step loads scene 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_4_7_Controller : csEventTileMapBase
{
	public GameObject mCamPos;
	public GameObject mSueStartPos;
	public GameObject mWindowObj;
	/// <summary>
	/// Set by CreateSue; the "Priscilla_Ending_2_5_1" and "Priscilla_Ending_2_6" steps read it, so
	/// they must run after CreateSue.
	/// </summary>
	GameObject mSueObj;

	public override void CustomStart ()
	{
		base.CustomStart ();
		csBGMManager.PlayBGM ("BGM_sue_theme_devil_time");

		string endingState = mInfoController.GetStringData ("CURRENT_ENDING_STATE_LEVEL");
		// With any other ending state only the music starts and no Listener step runs.
		if (endingState == "Priscilla_Ending_2")
		{
			// The "Not" tag matches no Listener branch, so this completion is ignored; the chain
			// continues when the size change reports "Priscilla_Ending_2".
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking> ().ChangeTarget (mCamPos, 200F, this, "Not");
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking> ().ChangeCameraSize (0.5F, 100F, this, "Priscilla_Ending_2");
		}
	}

	/// <summary>
	/// Run order comes from each step's callback tag, not from branch order: "Priscilla_Ending_2_4"
	/// leads to "_5_1" and only then to "_5". Tags with no branch, such as "Not", do nothing.
	/// </summary>
	public override void Listener (string _tag = "", Dictionary<string, string> _info = null)
	{
		if (_tag == "Priscilla_Ending_2")
		{
			mPlayController.DisableBlackCoverUnderUI(this, "Not");
			// CreateSue schedules "Priscilla_Ending_2_1" 0.8 s later, which zooms the camera and
			// leads into the first conversation.
			CreateSue ();	
		}
		else if (_tag == "Priscilla_Ending_2_1")
		{
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking> ().ChangeCameraSize (2F, 0.7F, this, "Priscilla_Ending_2_2");
		}
		else if (_tag == "Priscilla_Ending_2_2")
		{
			List<ConversationData> list = new List<ConversationData> ();
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_2"), "ui_gameplay_sue1_smile"));
			mPlayController.ShowCharacterUserMessagePopup (list, this, "Priscilla_Ending_2_3");
		}
		else if (_tag == "Priscilla_Ending_2_3")
		{
			mPlayController.DestroyAura ();
			mPlayController.mPlayerObject.SetActive (true);
			// Resources.Load gives null for a missing path, and the as-cast gives null for an
			// asset that is not a controller, so either case leaves the Animator with no
			// controller.
			mPlayController.mPlayerObject.GetComponentInChildren<Animator> ().runtimeAnimatorController = Resources.Load ("images/object_animation/character_priscilla/Priscilla_Adult") as RuntimeAnimatorController;
			mPlayController.mPlayerObject.GetComponent<csCharacterNav>().SetCharAnimState("UP_idle");
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking> ().ChangeTarget (mPlayController.mPlayerObject, 3F, this, "Priscilla_Ending_2_4");
		}
		else if (_tag == "Priscilla_Ending_2_4")
		{
			// Walks the player to tile (6, 7) facing up; the camera was set to follow the player
			// in the previous step and is turned to Sue in the next.
			mPlayController.mPlayerObject.GetComponent<csCharacterNav> ().MoveAndShowDirection (new Vector2 (6F, 7F), "UP", this, "Priscilla_Ending_2_5_1");
		}
		else if (_tag == "Priscilla_Ending_2_5_1")
		{
			mPlayController.mPlayerCamera.GetComponent<csCameraTracking> ().ChangeTarget (mSueObj, 2F, this, "Priscilla_Ending_2_5");
		}
		else if (_tag == "Priscilla_Ending_2_5")
		{
			List<ConversationData> list = new List<ConversationData> ();
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_3"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_4"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_5"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_6"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_7"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_8"), "ui_gameplay_priscilla1_spooky"));
			mPlayController.ShowCharacterUserMessagePopup (list, this, "Priscilla_Ending_2_6");
		}
		else if (_tag == "Priscilla_Ending_2_6")
		{
			// Sue faces down, and 0.5 s later the Priscilla_Ending_2_7 forwarder runs the next
			// step.
			mSueObj.GetComponent<csCharacterNav>().SetCharAnimState("DOWN_idle");
			Invoke ("Priscilla_Ending_2_7" ,0.5F);
		}
		else if (_tag == "Priscilla_Ending_2_7")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String("text_7_10_9"), "ui_gameplay_sue1_sneaky", this, "Priscilla_Ending_2_8");
		}
		else if (_tag == "Priscilla_Ending_2_8")
		{
			mPlayController.EnableBlackCoverUnderUI(this, "Priscilla_Ending_2_9");
		}
		else if (_tag == "Priscilla_Ending_2_9")
		{
			// The glass sound, the hidden window and the story popup all happen behind the black
			// cover raised in the previous step.
			csBGMManager.PlayEffect ("sound_2_79_crash_glass");
			mWindowObj.SetActive (false);
			List<StoryData> list = new List<StoryData> ();
			StoryData storyData = new StoryData ();
			storyData.mImageFileName = "ui_ending_im10";
			storyData.mAtlasFileName = "Atlas_UI_Image_2";			
			storyData.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage35") + ": " + LO.String("text_7_10_10"));
			storyData.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage36") + ": " + LO.String("text_7_10_11"));
			storyData.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage35") + ": " + LO.String("text_7_10_12"));
			storyData.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage36") + ": " + LO.String("text_7_10_13"));
			list.Add (storyData);
			mPlayController.ShowStoryPopup (list, this, "Priscilla_Ending_2_10");
			// The album flag is written as soon as the popup is shown, before the player dismisses
			// it.
			csPlayerSecure.GetInstance ().SetString ("Album_Image_17", "Y");
		}
		else if (_tag == "Priscilla_Ending_2_10")
		{
			mPlayController.DisableBlackCoverUnderUI (this, "Priscilla_Ending_2_11");
		}
		else if(_tag == "Priscilla_Ending_2_11")
		{
			List<ConversationData> list = new List<ConversationData> ();
			list.Add (ConversationData.CreateData (LO.String("text_7_10_14"), "ui_gameplay_priscilla1_sad"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_15"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_16"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_17"), "ui_gameplay_sue1_smile"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_18"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_19"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_20"), "ui_gameplay_priscilla1_basic"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_21"), "ui_gameplay_priscilla1_sad"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_22"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_23"), "ui_gameplay_priscilla1_smile"));
			list.Add (ConversationData.CreateData (LO.SysString("sys_event_c1"), "ui_gameplay_sue1_sneaky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_9_33"), "ui_gameplay_priscilla1_spooky"));
			list.Add (ConversationData.CreateData (LO.String("text_7_10_24"), "ui_gameplay_sue1_sneaky"));
			mPlayController.ShowCharacterUserMessagePopup (list, this, "Priscilla_Ending_2_12");
		}
		else if (_tag == "Priscilla_Ending_2_12")
		{
			mPlayController.EnableBlackCoverUnderUI (this, "Priscilla_Ending_2_13");
		}
		else if (_tag == "Priscilla_Ending_2_13")
		{
			mPlayController.ShowCharacterMessagePopup (LO.String("text_7_10_25"), "ui_gameplay_priscilla1_spooky", this, "Priscilla_Ending_2_14");
		}
		else if (_tag == "Priscilla_Ending_2_14")
		{
			// Final step: END loads scene 0 after 1.5 s.
			mPlayController.ShowEndingLabel ("Good bye dear S");
			Invoke ("END", 1.5F);
		}
	}

	void END ()
	{
		Application.LoadLevel (0);
	}

	/// <summary>
	/// Invoke calls a method by name with no arguments, so these forwarders turn a timer into a
	/// Listener tag; renaming one breaks the string passed to Invoke.
	/// </summary>
	void Priscilla_Ending_2_1()
	{
		Listener("Priscilla_Ending_2_1",null);
	}

	void Priscilla_Ending_2_7()
	{
		Listener("Priscilla_Ending_2_7",null);
	}

	/// <summary>
	/// Spawns Sue from the prefab under the map container at mSueStartPos. Its
	/// csCharacterController is disabled, and nav is wired by hand with this object's
	/// csTileController and Sue's Animator before the first SetCharAnimState.
	/// </summary>
	void CreateSue()
	{		
		csPlayGameController ctrl = mPlayObject.GetComponent<csPlayGameController> ();		
		mSueObj = csGameObjectManager.GetInstance ().GetGameObjectFromPrefabString ("DemianSueBase");
		mSueObj.transform.parent = ctrl.mMapContainer.transform;
		
		csCharacterNav nav = mSueObj.GetComponent<csCharacterNav> ();
		nav.mTileController = gameObject.GetComponent<csTileController>();
		nav.mStartPosition = mSueStartPos;
		mSueObj.transform.position = mSueStartPos.transform.position;
		mSueObj.GetComponentInChildren<csCharacterController> ().enabled = false;
		nav.mAnimator = mSueObj.GetComponentInChildren<Animator> ();
		nav.SetCharAnimState ("UP_idle");

		// Continues the sequence 0.8 s after Sue appears.
		Invoke ("Priscilla_Ending_2_1" ,0.8F);
	}
}
