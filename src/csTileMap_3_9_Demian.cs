/*
 * Plays one scripted ending. "Demian_Ending_1_Start" shows mDemianObj and spawns a second
 * character, whose setup calls Listener("Ending_1") directly. Each later step passes the next tag
 * to a popup or fade, except "Ending_3", which waits one second through Invoke and the Ending_4
 * wrapper. The chain runs a nine-line dialogue, a black cover and a story page. It then unlocks
 * "Album_Image_4", reveals mRedObj with an ending label and reloads scene 0 one second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_3_9_Demian : csEventTileMapBase 
{
	public GameObject mDadStartPos;
	public GameObject mDemianObj;
	public GameObject mRedObj;
	GameObject mDadObj;
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null)
	{
		// This Listener does not call base.Listener, so the base class is not handed these tags
		// from here.
		if(_tag == "Demian_Ending_1_Start")
		{
			mDemianObj.SetActive(true);
			CreateDad();
		}
		
		else if (_tag == "Ending_1")
		{
			List<ConversationData> texts = new List<ConversationData>();
			
			texts.Add(ConversationData.CreateData(LO.String("text_7_3_1"),"ui_gameplay_theophilus_basic"));
			texts.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),"ui_gameplay_demian2_angry"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_3_2"),"ui_gameplay_theophilus_pathetic"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_3_3"),"ui_gameplay_demian2_angry"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_3_4"),"ui_gameplay_theophilus_pathetic"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_3_5"),"ui_gameplay_theophilus_sneaky"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_3_6"),"ui_gameplay_demian2_upset"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_3_7"),"ui_gameplay_theophilus_sneaky"));
			texts.Add(ConversationData.CreateData(LO.String("text_7_3_8"),"ui_gameplay_theophilus_sneaky"));
			
			mPlayController.ShowCharacterUserMessagePopup(texts,this,"Ending_2");
		}
		
		else if (_tag == "Ending_2")
		{
			mPlayController.EnableBlackCoverUnderUI(this,"Ending_3");
		}
		else if (_tag == "Ending_3")
		{
			
			csBGMManager.PlayEffect("sound_8_15_body_fall");
			
			// Invoke needs a parameterless method name, hence the Ending_4 wrapper that re-enters
			// Listener with the same tag.
			Invoke("Ending_4",1);
		}
		else if (_tag == "Ending_4")
		{
			
			List<StoryData> texts = new List<StoryData>();
			
			StoryData data = new StoryData();
			
			data.mImageFileName = "ui_ending_im1";
			data.mAtlasFileName = "Atlas_UI_Image_1";
			data.mMessageContainer.Add( csUIStringConverter.StringKeyMessage( "StringKeyMessage60" ) + ": " + LO.String("text_7_3_9"));
			
			
			
			texts.Add(data);
			
			mPlayController.ShowStoryPopup(texts,this,"Ending_5");
			
			// Set right after the popup call, not in the "Ending_5" step.
			csPlayerSecure.GetInstance().SetString("Album_Image_4","Y");
		}
		else if (_tag == "Ending_5")
		{
			mRedObj.SetActive(true);
			csBGMManager.PlayEffect("sound_3_14_man_scream_2");
			mPlayController.ShowEndingLabel("The man who laughs");
			Invoke("END",1);
		}
	}
	void Ending_4()
	{
		Listener("Ending_4",null); 
	}
	void END()
	{
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Spawns the character from the "DemianDadBase" prefab under the map container and enables its
	/// navigator. It ties the navigator to this object's csTileController and places the character
	/// at mDadStartPos facing left. "Ending_1" starts at once rather than through a move follow-up
	/// tag, so the dialogue opens with the character standing at its start position.
	/// </summary>
	void CreateDad()
	{
		csPlayGameController playObject = mPlayObject.GetComponent<csPlayGameController>();
		
		mDadObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("DemianDadBase");
		
		mDadObj.transform.parent = playObject.mMapContainer.transform;
		
		csCharacterNav nav = mDadObj.GetComponent<csCharacterNav>();
		
		nav.enabled = true;
		
		nav.mTileController = gameObject.GetComponent<csTileController>();
		nav.mStartPosition = mDadStartPos;
		
		mDadObj.transform.position = mDadStartPos.transform.position;
		
		nav.SetCharAnimState("LEFT_idle");
		Listener("Ending_1",null); 
	}
}
