/*
 * Starts an intro or ending script on this map according to the stored ending state. CustomStart
 * plays the thunder background sound, removes the black cover and, half a second later, sends a
 * start tag to the Demian, Sue or Priscilla receiver through a named Invoke wrapper.
 * Demian_Ending_3 and Demian_Ending_5 share one wrapper, and any other state only gets the sound.
 */
using UnityEngine;

public class csTileMap_7_1_Controller : csEventTileMapBase 
{
	/// <summary>
	/// Receivers called by the wrappers below; each one needs to be assigned for the states that
	/// use it.
	/// </summary>
	public csEventReceiver mDemian;
	public csEventReceiver mSue;
	public csEventReceiver mPriscilla;
	

	public override void CustomStart()
	{
		string state = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		
		csBGMManager.PlayBGM("BGS_soundmaker01_thunde");
		
		if(state == "PROLOGUE_DEMIAN")
		{
			mPlayController.DisableBlackCoverUnderUI(null,"Not");

			Invoke("DemianProStart",0.5f);
		}
		else if(state == "Demian_Ending_2")
		{
			csBGMManager.PlayBGM("BGS_soundmaker01_thunde");
			
			mPlayController.DisableBlackCoverUnderUI(null,"Not");
			Invoke("Demian_Ending_2",0.5f);
		}
		else if(state == "Demian_Ending_3" || state == "Demian_Ending_5")
		{
			csBGMManager.PlayBGM("BGS_soundmaker01_thunde");
			
			mPlayController.DisableBlackCoverUnderUI(null,"Not");

			Invoke("Demian_Ending_3",0.5f);
		}
		else if(state == "PROLOGUE_SUE")
		{
			mPlayController.DisableBlackCoverUnderUI(null,"Not");

			Invoke("PROLOGUE_SUE_Start",0.5f);
		}
		else if(state == "PROLOGUE_PRISCILLA")
		{
			mPlayController.DisableBlackCoverUnderUI(null,"Not");

			Invoke("PROLOGUE_PRISCILLA_Start",0.5f);
		}

		else if(state == "Priscilla_Ending_3")
		{
			
			csBGMManager.PlayBGM("BGS_soundmaker01_thunde");
			// The player object is hidden before Priscilla's ending script starts.
			mPlayController.mPlayerObject.SetActive(false);

			mPlayController.DisableBlackCoverUnderUI(null,"Not");
			Invoke("Priscilla_Ending_3",0.5f);
		}

	}


	/// <summary>
	/// Each wrapper is called by name through Invoke and forwards one start tag to its receiver.
	/// </summary>
	private void DemianProStart()
	{
		mDemian.Listener("Demian_Pro_Start");
	}

	private void Demian_Ending_2()
	{
		mDemian.Listener("Demian_Ending_2");
	}


	private void Demian_Ending_3()
	{
		mDemian.Listener("Demian_Ending_3");
	}

	private void PROLOGUE_SUE_Start()
	{
		mSue.Listener("PROLOGUE_SUE_Start");
	}

	private void PROLOGUE_PRISCILLA_Start()
	{
		mPriscilla.Listener("PROLOGUE_PRISCILLA_Start");
	}

	private void Priscilla_Ending_3()
	{
		mPriscilla.Listener("Priscilla_Ending_3");
	}
}
