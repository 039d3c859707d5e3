/*
 * Plays the scripted bedroom cutscenes for the prologue and the endings as a chain of Listener
 * tags. Each step shows a popup, moves a character or schedules a method with Invoke, and passes
 * this object plus the next tag so the following step runs from that callback. mState, read once
 * at start, chooses the branch at shared points: which tag the priest's walk ends with, whether
 * Demian_Ending_3_4 continues the ending-3 dialogue or jumps to the ending-5 chain, and how
 * Demian_Ending_5_10 finishes. The small private methods exist because Invoke takes a method name;
 * each re-enters Listener or shows a popup. mPriestObj comes from CreatePriest, so the steps that
 * use it must run after it is spawned.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTileMap_7_2_Demian : csEventTileMapBase {
	
	/// <summary>
	/// Prologue bed objects: the first is shown when the prologue starts and is swapped for the
	/// second at Demian_Pro_Anim_4, once the priest has walked in.
	/// </summary>
	public GameObject mProBedDemianObj;
	public GameObject mProBedDemian_1_Obj;
	/// <summary>
	/// The same swap for the ending path: shown at Demian_Ending_3_Start, replaced at
	/// Demian_Ending_3_2.
	/// </summary>
	public GameObject mEnding_3_BedDemianObj;
	public GameObject mEnding_3_BedDemian_1_Obj;
	
	/// <summary>
	/// The tile the priest spawns on; CreatePriest uses it both as the nav start and for the spawn
	/// position.
	/// </summary>
	public GameObject mProPriest_Start_Pos;
	
	/// <summary>
	/// Overlays for the ending-5 chain. Each is activated and faded in with the Animator trigger
	/// "alpha", later given "hide", and deactivated by the Invoke target half a second after that.
	/// </summary>
	public GameObject mEnding_5_i_Obj;
	public GameObject mEnding_5_Pr_obj;
	
	/// <summary>
	/// Set by CreatePriest. The ending steps drive its csCharacterNav; Demian_Ending_3_6
	/// deactivates it and Demian_Ending_5_2 destroys it, and no later step on either path touches
	/// it.
	/// </summary>
	private GameObject mPriestObj;
	
	/// <summary>
	/// Compared against the state names. With no match, CreatePriest leaves the priest standing at
	/// its spawn with no follow-up tag, and Demian_Ending_3_4 and Demian_Ending_5_10 do nothing.
	/// </summary>
	private string mState = string.Empty;

	public override void CustomStart(){
		
		base.CustomStart();
		
		// Read once here; the Listener branches use this copy, so a later change to the stored
		// value doesn't redirect a running cutscene.
		mState = mInfoController.GetStringData("CURRENT_ENDING_STATE_LEVEL");
		
	}
	
	/// <summary>
	/// Each branch runs one step and names the next tag, either as the callback of a popup, image
	/// or move call, or through an Invoke target that calls back in. No branch checks which step
	/// came before, so a tag received out of order still runs its step. Unlike the map-1
	/// controllers, this doesn't call base.Listener.
	/// </summary>
	public override void Listener(string _tag = "", Dictionary<string,string> _info = null){
		
		if(_tag == "Demian_Pro_Start"){
			
			mProBedDemianObj.SetActive(true);
			
			// Invoke needs a method name, so the method Demian_Pro_Anim_1 re-enters this Listener
			// with the same tag after 0.8 s.
			Invoke("Demian_Pro_Anim_1", 0.8f);			
			
		}else if(_tag == "Demian_Pro_Anim_1"){
			
			mPlayController.ShowCharacterMessagePopup(LO.SysString("sys_event_c1"),				
				"ui_gameplay_demian1_hate",
				this, "Demian_Pro_Anim_2");
		}else if(_tag == "Demian_Pro_Anim_2"){
			
			csBGMManager.PlayEffect("sound_7_03_sampler_doorknock");
			
			// The method Demian_Pro_Anim_3 shows Demian's line with the callback tag
			// Demian_Pro_Anim_3. That name therefore acts twice: first as the Invoke target, then
			// as the tag below, which spawns the priest.
			Invoke("Demian_Pro_Anim_3", 0.5f);
			
		}else if(_tag == "Demian_Pro_Anim_3"){
			
			// In the prologue state the priest walks to (5,5), faces right and reports
			// Demian_Pro_Anim_4.
			CreatePriest();
			
		}else if(_tag == "Demian_Pro_Anim_4"){
			
			mProBedDemianObj.SetActive(false);
			
			mProBedDemian_1_Obj.SetActive(true);
			
			// Eleven entries with alternating Demian and priest portraits go to a single popup
			// call whose callback tag is Demian_Pro_Anim_5.
			List<ConversationData> convers = new List<ConversationData>();
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_20"),
				"ui_gameplay_demian1_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_21"),
				"ui_gameplay_priest_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_22"),
				"ui_gameplay_demian1_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_23"),
				"ui_gameplay_priest_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_24"),
				"ui_gameplay_demian1_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_25"),
				"ui_gameplay_priest_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_26"),
				"ui_gameplay_demian1_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_27"),
				"ui_gameplay_priest_smile"));
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_q2"),
				"ui_gameplay_demian1_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_28"),
				"ui_gameplay_priest_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_29"),
				"ui_gameplay_demian1_upset"));
			
			mPlayController.ShowCharacterUserMessagePopup(convers,
				this, "Demian_Pro_Anim_5");
			
			}else if(_tag == "Demian_Pro_Anim_5"){
			
			csBGMManager.PlayEffect("sound_7_06_contributor_letter");
				
			// The letter image depends on the device language: Korean systems get the Korean image
			// from Atlas_UI_Image_5, all others the default image from Atlas_UI_Image_4. Both
			// report Demian_Pro_Anim_6.
			if(Application.systemLanguage == SystemLanguage.Korean){
				
				mPlayController.ShowImage("Atlas_UI_Image_5", "ui_play_im2_kr", this, "Demian_Pro_Anim_6");
			
			}else{
				
				mPlayController.ShowImage("Atlas_UI_Image_4", "ui_play_im2", this, "Demian_Pro_Anim_6");
			
			}
			
			}else if(_tag == "Demian_Pro_Anim_6"){
			
			List<ConversationData> convers = new List<ConversationData>();
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c1"),
				"ui_gameplay_demian1_hate"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_30"),
				"ui_gameplay_priest_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_31"),
				"ui_gameplay_demian1_hate"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_32"),
				"ui_gameplay_priest_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_16"),
				"ui_gameplay_demian1_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_33"),
				"ui_gameplay_priest_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_34"),
				"ui_gameplay_demian1_upset"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_35"),
				"ui_gameplay_priest_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_36"),
				"ui_gameplay_demian1_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_37"),
				"ui_gameplay_priest_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_38"),
				"ui_gameplay_demian1_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_39"),
				"ui_gameplay_priest_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_40"),
				"ui_gameplay_priest_smile"));
			convers.Add(ConversationData.CreateData(LO.String("text_7_2_41"),
				"ui_gameplay_demian1_smile"));
			
			mPlayController.ShowCharacterUserMessagePopup(convers,
				this, "Demian_Pro_Anim_7");
			
			}else if(_tag == "Demian_Pro_Anim_7"){

			
			// The prologue ends with a forced map change, not with END as the endings do.
			mPlayController.CompulsionMapMove(new Vector2(7,1), "DOWN", new Vector2(13, 8));
			
		}else if(_tag == "Demian_Ending_3_Start"){
			
			
			// Entry for all three ending states, since Demian_Ending_5_Start redirects here. The
			// paths split only at Demian_Ending_3_4, after the priest has arrived and turned.
			mEnding_3_BedDemianObj.SetActive(true);
			
			mPlayController.ShowCharacterMessagePopup(LO.String("text_7_5_1"),				
				"ui_gameplay_demian2_basic",
				this, "Demian_Ending_3_1");
			
		}else if(_tag == "Demian_Ending_3_1"){
			
			// For any of the three ending states, CreatePriest makes Demian_Ending_3_2 the arrival
			// tag.
			CreatePriest();
			
		}else if(_tag == "Demian_Ending_3_2"){
			
			mEnding_3_BedDemianObj.SetActive(false);
			
			mEnding_3_BedDemian_1_Obj.SetActive(true);
			
			List<ConversationData> convers = new List<ConversationData>();
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_2"),
				"ui_gameplay_demian2_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_3"),
				"ui_gameplay_demian2_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_4"),
				"ui_gameplay_priest_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_5"),
				"ui_gameplay_demian2_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_6"),
				"ui_gameplay_priest_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_7"),
				"ui_gameplay_priest_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_8"),
				"ui_gameplay_demian2_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(convers,
				this, "Demian_Ending_3_3_1");
			
		}else if(_tag == "Demian_Ending_3_3_1"){
			
			
			// Turning sequence: the priest faces down; 0.3 s later the Demian_Ending_3_3 method
			// shows Demian's line; that popup's tag waits another 0.5 s for PriestDir_1, which
			// turns the priest right and calls Demian_Ending_3_4 directly.
			mPriestObj.GetComponent<csCharacterNav>().SetCharAnimState("DOWN_idle");
			
			Invoke("Demian_Ending_3_3", 0.3f);
			
		}else if(_tag == "Demian_Ending_3_3"){
			
			Invoke("PriestDir_1", 0.5f);
			
		}else if(_tag == "Demian_Ending_3_4"){
			
			// Branch point. Demian_Ending_3 continues with the priest leaving; Demian_Ending_5 and
			// Priscilla_Ending_3 jump straight to Demian_Ending_5_1 through a direct, synchronous
			// Listener call.
			if(mState == "Demian_Ending_3"){
				
				List<ConversationData> convers = new List<ConversationData>();
				
				convers.Add(ConversationData.CreateData(LO.String("text_7_5_10"),
					"ui_gameplay_priest_smile"));
				
				convers.Add(ConversationData.CreateData(LO.String("text_7_5_11"),
					"ui_gameplay_demian2_basic"));
				
				mPlayController.ShowCharacterUserMessagePopup(convers,
					this, "Demian_Ending_3_5");
				
			}else if(mState == "Demian_Ending_5" || mState == "Priscilla_Ending_3"){
				
				Listener("Demian_Ending_5_1");			
				
			}
			
		}else if(_tag == "Demian_Ending_3_5"){
			
			// The priest walks to (5,8) facing down and is deactivated in the next step.
			mPriestObj.GetComponent<csCharacterNav>().MoveAndShowDirection(new Vector2(5,8), 
				"DOWN", this, "Demian_Ending_3_6");
			
		}else if(_tag == "Demian_Ending_3_6"){
			
			mPriestObj.SetActive(false);
			
			List<ConversationData> convers = new List<ConversationData>();
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),
				"ui_gameplay_demian2_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_12"),
				"ui_gameplay_demian2_smile"));
			
			mPlayController.ShowCharacterUserMessagePopup(convers,
				this, "Demian_Ending_3_7");			
			
		}else if(_tag == "Demian_Ending_3_7"){
			
			// The black cover's callback opens the final story popup.
			mPlayController.EnableBlackCoverUnderUI(this,"Demian_Ending_3_8");
			
		}else if(_tag == "Demian_Ending_3_8"){
						
			List<StoryData> datas = new List<StoryData>();
			
			StoryData fdata = new StoryData();
    		fdata.mImageFileName = "ui_ending_im4";	
			fdata.mAtlasFileName = "Atlas_UI_Image_1";
			
			fdata.mMessageContainer.Add(csUIStringConverter.StringKeyMessage("StringKeyMessage55") +
				": " + LO.String("text_7_5_13"));
			
			datas.Add(fdata);
			
			mPlayController.ShowStoryPopup(datas, this, "Demian_Ending_3_9");
			
			// Marks album image 7 in player storage as soon as the story popup is opened, before
			// its callback runs.
			csPlayerSecure.GetInstance().SetString("Album_Image_7", "Y");			
			
		}else if(_tag == "Demian_Ending_3_9"){
			
			mPlayController.ShowEndingLabel("Life is but a dream");
			
			// END reloads scene index 0 one second after the ending label appears.
			Invoke("END", 1.0f);			
			
		}else if(_tag == "Demian_Ending_5_Start"){
			
			// Ending 5 shares the ending-3 opening; mState, not this tag, later sends it on to
			// Demian_Ending_5_1.
			Listener("Demian_Ending_3_Start");
			
		}else if(_tag == "Demian_Ending_5_1"){
			
			List<ConversationData> convers = new List<ConversationData>();
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_10"),
				"ui_gameplay_priest_smile"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_14"),
				"ui_gameplay_demian2_basic"));
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),
				"ui_gameplay_priest_smile"));
			
			mPlayController.ShowCharacterUserMessagePopup(convers,
				this, "Demian_Ending_5_2");				
			
		}else if(_tag == "Demian_Ending_5_2"){
			
			csBGMManager.PlayEffect("sound_7_08_magic_shield");
			
			// The priest is destroyed here, not deactivated as on the ending-3 path, so mPriestObj
			// must not be used after this step.
			Destroy(mPriestObj);			
			
			mEnding_5_i_Obj.SetActive(true);
			
			mEnding_5_i_Obj.GetComponent<Animator>().SetTrigger("alpha");		
			
			// The Demian_Ending_5_3 method only re-enters Listener; the 0.5 s delay separates the
			// fade-in trigger from the next dialogue.
			Invoke("Demian_Ending_5_3", 0.5f);

		}else if(_tag == "Demian_Ending_5_3"){
			
			List<ConversationData> convers = new List<ConversationData>();
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_15"),
				"ui_gameplay_ai_lol"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_16"),
				"ui_gameplay_demian2_angry"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_17"),
				"ui_gameplay_ai_lol"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_18"),
				"ui_gameplay_unknown_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(convers,
				this, "Demian_Ending_5_4");				
			
		}else if(_tag == "Demian_Ending_5_4"){
			
			csBGMManager.PlayEffect("sound_5_13_fade_in_fade_out");
			
			mEnding_5_Pr_obj.SetActive(true);
			
			mEnding_5_Pr_obj.GetComponent<Animator>().SetTrigger("alpha");		
			
			Invoke("Demian_Ending_5_5", 0.5f);
			
		}else if(_tag == "Demian_Ending_5_5"){
			
			List<ConversationData> convers = new List<ConversationData>();
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_19"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_gotit2"),
				"ui_gameplay_demian2_angry"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_20"),
				"ui_gameplay_ai_spooky"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_21"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_22"),
				"ui_gameplay_demian2_angry"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_23"),
				"ui_gameplay_demian3_angry"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_24"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_25"),
				"ui_gameplay_demian3_hate"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_26"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_27"),
				"ui_gameplay_demian3_hate"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_28"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_29"),
				"ui_gameplay_demian3_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_30"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_31"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_32"),
				"ui_gameplay_demian3_upset"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_33"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),
				"ui_gameplay_demian3_hate"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_34"),
				"ui_gameplay_demian3_upset"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_35"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),
				"ui_gameplay_demian3_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_36"),
				"ui_gameplay_demian3_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_37"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_38"),
				"ui_gameplay_demian3_basic"));
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),
				"ui_gameplay_priscilla1_spooky"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_39"),
				"ui_gameplay_demian3_hate"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_40"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_41"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_42"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),
				"ui_gameplay_demian3_basic"));
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),
				"ui_gameplay_demian3_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_43"),
				"ui_gameplay_demian2_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_44"),
				"ui_gameplay_ai_upset"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_45"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_46"),
				"ui_gameplay_demian2_basic"));
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),
				"ui_gameplay_priscilla1_sad"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_47"),
				"ui_gameplay_priscilla1_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_48"),
				"ui_gameplay_demian2_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_49"),
				"ui_gameplay_priscilla1_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(convers,
				this, "Demian_Ending_5_6");				
			
		}else if(_tag == "Demian_Ending_5_6"){
			
			// Fade-out: after 0.5 s the Demian_Ending_5_7 method deactivates this overlay and then
			// re-enters Listener. Steps 5_8 and 5_9 repeat this for the other overlay.
			mEnding_5_Pr_obj.GetComponent<Animator>().SetTrigger("hide");
			
			Invoke("Demian_Ending_5_7", 0.5f);
			
		}else if(_tag == "Demian_Ending_5_7"){
			
			mPlayController.ShowCharacterMessagePopup(LO.String("text_7_5_50"),				
				"ui_gameplay_ai_lol",
				this, "Demian_Ending_5_8");
			
		}else if(_tag == "Demian_Ending_5_8"){
			
			mEnding_5_i_Obj.GetComponent<Animator>().SetTrigger("hide");
			
			Invoke("Demian_Ending_5_9", 0.5f);			
			
		}else if(_tag == "Demian_Ending_5_9"){
			
			List<ConversationData> convers = new List<ConversationData>();
			
			convers.Add(ConversationData.CreateData(LO.SysString("sys_event_c2"),
				"ui_gameplay_demian2_basic"));
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_3_7"),
				"ui_gameplay_theophilus_sneaky"));			
			
			convers.Add(ConversationData.CreateData(LO.String("text_7_5_51"),
				"ui_gameplay_demian2_basic"));
			
			mPlayController.ShowCharacterUserMessagePopup(convers,
				this, "Demian_Ending_5_10");					
			
		}else if(_tag == "Demian_Ending_5_10"){
			
			// Demian_Ending_5 closes with the black cover, two center messages and the ending
			// label before END. Priscilla_Ending_3 instead forces a map move, and play continues.
			if(mState == "Demian_Ending_5"){
				
				mPlayController.EnableBlackCoverUnderUI(this,"Demian_Ending_5_11");
				
			}else if(mState == "Priscilla_Ending_3"){
				
				mPlayController.CompulsionMapMove(new Vector2(4,8), "UP", new Vector2(4, 6));
				
			}
			
		}else if(_tag == "Demian_Ending_5_11"){
						
			List<string> dataMulti = new List<string>();
						
			dataMulti.Add(LO.String("text_7_1_4"));
			
			dataMulti.Add(LO.String("text_7_1_5"));
			
			mPlayController.ShowCenterMessageMulti(dataMulti, this, "Demian_Ending_5_12", "1");
			
		}else if(_tag == "Demian_Ending_5_12"){
			
			mPlayController.ShowEndingLabel("Demian is Dämon");
			
			Invoke("END", 1.0f);	
			
		}
		
	}
	
	/// <summary>
	/// Loads the scene at build index 0 with Application.LoadLevel, leaving this map.
	/// </summary>
	private void END(){
		
		Application.LoadLevel(0);
		
	}
	
	/// <summary>
	/// Invoke target: turns the priest right, then continues the chain synchronously.
	/// </summary>
	void PriestDir_1(){
		
        mPriestObj.GetComponent<csCharacterNav>().SetCharAnimState("RIGHT_idle");
		
		Listener("Demian_Ending_3_4");
		
	}
	
	void Demian_Pro_Anim_1(){
		
		Listener("Demian_Pro_Anim_1");		
		
	}
	
	/// <summary>
	/// Shows Demian's line and hands back its own name as the callback tag, which the Listener
	/// branch of that name uses to spawn the priest.
	/// </summary>
	void Demian_Pro_Anim_3(){
		
		mPlayController.ShowCharacterMessagePopup(LO.String("text_7_2_19"),				
			"ui_gameplay_demian1_basic",
			this, "Demian_Pro_Anim_3");		
		
	}
	
	
	
	/// <summary>
	/// Same pattern: the popup's callback tag matches this method's name and leads to the
	/// PriestDir_1 delay.
	/// </summary>
	void Demian_Ending_3_3(){
		
		mPlayController.ShowCharacterMessagePopup(LO.String("text_7_5_9"),				
			"ui_gameplay_demian2_basic",
			this, "Demian_Ending_3_3");
	}
	
	void Demian_Ending_5_3(){
		
		Listener("Demian_Ending_5_3");		
		
	}
	
	void Demian_Ending_5_5(){		
		
		Listener("Demian_Ending_5_5");
		
	}
	
	void Demian_Ending_5_7(){
		
		mEnding_5_Pr_obj.SetActive(false);
		
		Listener("Demian_Ending_5_7");	
		
	}
	
	void Demian_Ending_5_9(){
		
		mEnding_5_i_Obj.SetActive(false);
		
		Listener("Demian_Ending_5_9");
		
	}
	
	/// <summary>
	/// Spawns the priest prefab under the map container and gives its nav this object's tile
	/// controller and the start tile. It places the priest there facing up, then walks it to (5,5)
	/// facing right. The callback tag depends on mState: the prologue continues at
	/// Demian_Pro_Anim_4, the three ending states at Demian_Ending_3_2.
	/// </summary>
	private void CreatePriest(){
		
		// Fetched again from mPlayObject; this is the same component the base Start cached in
		// mPlayController.
		csPlayGameController _ctrl = mPlayObject.GetComponent<csPlayGameController>();
		
		mPriestObj = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString(
				"DemianPriestBase");
		
		mPriestObj.transform.parent = _ctrl.mMapContainer.transform;
		
		csCharacterNav _nav = mPriestObj.GetComponent<csCharacterNav>();	
		
		_nav.mTileController = gameObject.GetComponent<csTileController>();
		
		_nav.mStartPosition = mProPriest_Start_Pos;
		
		mPriestObj.transform.position = mProPriest_Start_Pos.transform.position;
		
		_nav.SetCharAnimState("UP_idle");
		
		if(mState == "PROLOGUE_DEMIAN"){
			
			_nav.MoveAndShowDirection(new Vector2(5,5), "RIGHT", this, "Demian_Pro_Anim_4");
			
		}else if(mState == "Demian_Ending_3" || mState == "Demian_Ending_5" ||
			mState == "Priscilla_Ending_3"){
			
			_nav.MoveAndShowDirection(new Vector2(5,5), "RIGHT", this, "Demian_Ending_3_2");
			
		}
		
	}
	
}
