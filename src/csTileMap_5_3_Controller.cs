/*
 * Starts the scene that matches the saved "CURRENT_ENDING_STATE_LEVEL" string by sending a start
 * tag to one of four event receivers, most after a short Invoke delay. Every state removes the
 * black cover with the throwaway callback tag "Not". Any state, including one that matches no
 * branch, still hides the player character 0.3 s after start.
 */
using UnityEngine;

public class csTileMap_5_3_Controller : csEventTileMapBase {

	public csEventReceiver mAnimation_1;
	public csEventReceiver mDemianPro;
	public csEventReceiver mDemianEnding;
	public csEventReceiver mPriscillaEnding;

	public csTileMap_5_3_Controller(){
	}

	public override void CustomStart(){
		string _tempState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");

		if(_tempState == "ANIMATION_1"){
			mPlayController.DisableBlackCoverUnderUI(this,"Not");
			// Only this state starts at once, with no delay.
			mAnimation_1.Listener("Animation_1_Start",null);
		}
		else if(_tempState == "ANIMATION_2"){
			Invoke("Animation_2_Start",0.5f);
			mPlayController.DisableBlackCoverUnderUI(this,"Not");
		}
		else if (_tempState == "PROLOGUE_DEMIAN")
		{
			csBGMManager.PlayBGM("BGS_lennyboy_thunder002");
			mPlayController.DisableBlackCoverUnderUI(this,"Not");
			Invoke("PROLOGUE_DEMIAN",0.5f);
		}
		else if (_tempState == "Demian_Ending_4")
		{
			csBGMManager.PlayBGM("BGM_littlerobotsoundfactory_ambience_hell");
			mPlayController.DisableBlackCoverUnderUI(this,"Not");
			// Ending 4 waits three seconds and sends mDemianEnding the tag "Demian_Pro_Start",
			// which is the tag that class listens for.
			Invoke("Demian_Ending_4",3.0f);	
		}
		else if (_tempState == "Priscilla_Ending_1")
		{
			// Priscilla's ending hides the player at once rather than waiting for the 0.3 s hide
			// below.
			mCharController.gameObject.SetActive(false);
			csBGMManager.CompusionStopBGM();
			mPlayController.DisableBlackCoverUnderUI(this,"Not");
			Invoke("Priscilla_Ending_1",0.5f);
		}

		Invoke("CharacterSetActive",0.3f);
	}

	private void CharacterSetActive()
	{
		mCharController.gameObject.SetActive(false);
	}

	private void Animation_2_Start(){
		mAnimation_1.Listener("Animation_2_Start",null);
	}

	private void PROLOGUE_DEMIAN()
	{
		mDemianPro.Listener("Demian_Pro_Start",null);
	}

	private void Demian_Ending_4()
	{
		mDemianEnding.Listener("Demian_Pro_Start",null);
	}

	private void Priscilla_Ending_1()
	{
		mPriscillaEnding.Listener("Priscilla_Ending_1",null);
	}

}
