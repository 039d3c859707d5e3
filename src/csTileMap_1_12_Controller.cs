/*
 * Once Map_1_9_Arrival is "Y", strips the events from two tiles on start and lets two arrival tags
 * act: one hands Priscilla_Ending_1 to the ending controller, the other forces a move toward map
 * (1,9). The music depends on the character type.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_1_12_Controller : csEventTileMapBase {
	
	public csTileInfo mTile_11_1_Info;
	public csItemHaveEvent mTile_11_1_Event;
	public GameObject mTile_11_5_Obj;
	
	public override void CustomStart(){
				
		string _arrival = mInfoController.GetStringData("Map_1_9_Arrival");
		
		if(_arrival == "Y"){
			
			// Clears both the event flag and the event type, on this tile and on the one below.
			mTile_11_1_Info.mHaveEvent = false;
			mTile_11_1_Event.mEventType = string.Empty;
			
			mTile_11_5_Obj.GetComponent<csTileInfo>().mHaveEvent = false;
			mTile_11_5_Obj.GetComponent<csItemHaveEvent>().mEventType= string.Empty;
			
		}
		
		if(mCharType == "Demian"){
			
			csBGMManager.PlayBGM("BGS_floor1_recorder1_dmmmmdmddmmm");
			
		}else if(mCharType == "Priscilla"){
			
			csBGMManager.PlayBGM("BGM_floor_1");
			
		}
	}
	
	public override void Listener(string _tag = "", Dictionary<string, string> _info = null){
		
		base.Listener(_tag, _info);
		
		if(_tag == "Map_1_9_Arrival"){
			
			// The flag is read again when the event arrives, not cached from CustomStart.
			string _arrival = mInfoController.GetStringData("Map_1_9_Arrival");
			
			if(_arrival == "Y"){
				
				Debug.Log("PriscillaToSueEnding");
				
				mPlayController.mEndingController.Listener("Priscilla_Ending_1");
				
			}
			
		}else if(_tag == "Map_1_9_Arrival_RIGHT"){
			
			string _arrival = mInfoController.GetStringData("Map_1_9_Arrival");
			
			if(_arrival == "Y"){
				
				Debug.Log("PriscillaToSueEnding");
				
				mPlayController.CompulsionMapMove(new Vector2(1, 9), "DOWN", new Vector2(3,4));
				
			}
			
		}
		
	}
	
}
