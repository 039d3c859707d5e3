/*
 * Picks the map-7_2 scene from CURRENT_ENDING_STATE_LEVEL on start. Each known state removes the
 * black cover and, half a second later, tells one of two receivers which sequence to run. The
 * ending states stop the music first; Demian_Ending_5 and Priscilla_Ending_3 also hide the player
 * and reuse the Demian_Ending_3_Start tag. Any other state does nothing.
 */
using UnityEngine;

public class csTileMap_7_2_Controller : csEventTileMapBase {

	public csEventReceiver mAnimation_2;
	public csEventReceiver mDemianPro;
	
	// Use this for initialization
	public override void CustomStart(){
		
		string _state = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		
		if(_state == "ANIMATION_2"){
			
			Invoke("Animation_2_Start", 0.5f);
			
			mPlayController.DisableBlackCoverUnderUI(this, "Not");		
						
		}else if(_state == "PROLOGUE_DEMIAN"){
			
			mPlayController.DisableBlackCoverUnderUI(this, "Not");
			
			Invoke("Demian_Pro_Start", 0.5f);			
						
		}else if(_state == "Demian_Ending_3"){
			
			csBGMManager.CompusionStopBGM();
						
			mPlayController.DisableBlackCoverUnderUI(this, "Not");
			
			Invoke("Demian_Ending_3_Start", 0.5f);
			
		}else if(_state == "Demian_Ending_5" || _state == "Priscilla_Ending_3"){
			
			csBGMManager.CompusionStopBGM();
			
			mPlayController.mPlayerObject.SetActive(false);
			
			mPlayController.DisableBlackCoverUnderUI(this, "Not");
			
			Invoke("Demian_Ending_3_Start", 0.5f);			
			
		}
		
	}
	
	void Animation_2_Start(){
		
		mAnimation_2.Listener("Animation_1_Start");
		
	}
	
	void Demian_Pro_Start(){
		
		mDemianPro.Listener("Demian_Pro_Start");
		
	}
	
	void Demian_Ending_3_Start(){
		
		mDemianPro.Listener("Demian_Ending_3_Start");
		
	}
	
	/// <summary>
	/// Forwards Demian_Ending_5_Start, which the receiver's Listener redirects to the
	/// Demian_Ending_3_Start sequence.
	/// </summary>
	void Demian_Ending_5_Start(){
		
		mDemianPro.Listener("Demian_Ending_5_Start");
		
	}
}
