/*
 * Handles the Priscilla_Ending_3 tag by showing Demian's line in a popup that reports back to this
 * receiver with Priscilla_Ending_3_1.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_7_2_Priscilla : csEventTileMapBase {

	public GameObject mDemianBadObj;
	public GameObject mDemianLeftBedObj;
	
	public override void Listener(string _tag = "", Dictionary<string,string> _info = null){
		
		if(_tag == "Priscilla_Ending_3"){
			
			mPlayController.ShowCharacterMessagePopup(LO.String("text_7_5_1"),	
				"ui_gameplay_demian2_basic",
				this, "Priscilla_Ending_3_1");
			
		}else if(_tag == "Priscilla_Ending_3_1"){
			
		}
	}	
}
