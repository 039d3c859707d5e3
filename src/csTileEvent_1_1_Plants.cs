/*
 * Plant monster tile whose behaviour splits on mCharType, with each step a Listener tag named by
 * the previous popup. For "Demian", touching it before the torchlight is used offers a choice that
 * kills the character. Using the torchlight instead reveals mShowObj and leads through AskItem,
 * AskGet and GetItem to the room 4 key that csTileEvent_1_3_UpDoor accepts. For "Priscilla", using
 * the flower seed fades out to swap mSmallObj for mDefaultObj. Only after that is the doll-head
 * arm accepted, starting a chain that grants the ugly arm and the doll head.
 */
using System;
using System.Collections.Generic;

public class csTileEvent_1_1_Plants : csEventObjectBase {

    public UnityEngine.GameObject mAttackObj;
    public UnityEngine.GameObject mRedBgObj;
    public UnityEngine.GameObject mShowObj;
    public UnityEngine.GameObject mSmallObj;
    public UnityEngine.GameObject mDefaultObj;

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            csBGMManager.PlayEffect( "sound_1_10_monster" );

            // Any other mCharType value skips both branches, so only the sound plays.
            if ( mCharType == "Demian" ){
                string item_1_3_torchlight = this.mInfoController.GetStringData( "Use_item_1_3_torchlight" );
                if ( item_1_3_torchlight != "Y" ){   
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_11" ), this, "AskDie" );
                }else{
                    string item_1_1_room4_key = this.mInfoController.GetStringData( "Get_item_1_1_room4_key" );
                    if ( item_1_1_room4_key != "Y" ){
                        // Calls Listener directly instead of through a popup, so the key offer
                        // reappears on every touch until the key is taken. base.Listener also runs
                        // again with "AskItem".
                        this.Listener( "AskItem" );
                    }else{
                        this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_6" ), this, "Not" );
                    }    
                }
                
            }else if( this.mCharType == "Priscilla" ) {
                string item_1_4_flower_seed = this.mInfoController.GetStringData( "Use_item_1_4_flower_seed" );
                if ( item_1_4_flower_seed != "Y" ){
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_20" ), this, "Not" );
                }else{
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_21" ), this, "Not" );
                }
            }
        }else if( _tag == "AskDie" ){
            if ( mCharType == "Demian" ){
                List< string > actions = new List<string>();
                actions.Add( LO.SysString( "sys_event_item_get" ) );
                actions.Add( LO.SysString( "sys_event_nothing" ) );
                this.mPlayController.ShowActionPopup( actions, this, "GetDie" );    
            }
        }else if( _tag == "GetDie" ){
            // Only "0", the first listed action, triggers the attack. mAttackObj must carry an
            // Animator, or GetComponent returns null and SetTrigger throws.
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                csBGMManager.PlayEffect( "sound_1_07_monster_eat" );
                // mAttackObj is activated before its trigger is set, since an Animator on an
                // inactive object does not play its controller. Death is requested with "Default"
                // and 0.5 as the red background turns on.
                this.mAttackObj.SetActive( true );
                this.mAttackObj.GetComponent< UnityEngine.Animator >().SetTrigger( "Attack" );
                this.mCharController.CharacterDie( "Default", 0.5f );
                this.mRedBgObj.SetActive( true );
            }
        }else if( _tag == "ITEMUSE" ){
            if ( this.mCharType == "Demian" ){
                string item = _info[ "ITEM" ];
                if ( item == "item_1_3_torchlight" ){
                    csBGMManager.PlayEffect( "sound_1_13_flame" );
                    this.mShowObj.SetActive( true );
                    // The torchlight is spent and its Use flag set in this same call, so a later
                    // ACTION goes to the key branch even if the AskItem chain is abandoned.
                    this.mPlayController.ShowCenterMessageSingle( LO.String( "text_1_1_5" ), this, "AskItem" );
                    this.mInfoController.SubItemCount( "item_1_3_torchlight", "1" );
                    this.mInfoController.SetStringData( "Use_item_1_3_torchlight", "Y" );
                }    
            }else if( this.mCharType == "Priscilla" ){
                string item = _info[ "ITEM" ];
                if ( item == "item_1_4_flower_seed" ){
                    csBGMManager.PlayEffect( "sound_3_67_plant_stem" );
                    this.mInfoController.SubItemCount( "item_1_4_flower_seed", "1" );
                    this.mInfoController.SetStringData( "Use_item_1_4_flower_seed", "Y" );
                    // The cover's follow-up tag "Pr_Plants_FadeOut" swaps the plant objects and
                    // removes the cover.
                    this.mPlayController.EnableBlackCoverUnderUI( this, "Pr_Plants_FadeOut" );
                }else if( item == "item_1_2_dollhead_arm" ){
                    // The arm is accepted only after the seed has been used; before that, using it
                    // does nothing and keeps the item.
                    string item_1_4_flower_seed = this.mInfoController.GetStringData( "Use_item_1_4_flower_seed" );
                    if ( item_1_4_flower_seed == "Y" ){
                        csBGMManager.PlayEffect( "sound_1_08_monster_eat2" );
                        this.mInfoController.SubItemCount( "item_1_2_dollhead_arm", "1" );
                        this.mInfoController.SetStringData( "Use_item_1_2_dollhead_arm", "Y" );
                        // Starts the chain: centre message, cover lifted, narration, then the
                        // character line with the rewards.
                        this.mPlayController.EnableBlackCoverUnderUI( this, "Pr_Plants_Arm" );
                    }
                }
            }
        }else if( _tag == "AskItem" ){
            this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_7" ), this, "AskGet" );
        }else if( _tag == "AskGet" ){
            List< string > actions = new List<string>();
            actions.Add( LO.SysString( "sys_event_item_get" ) );
            actions.Add( LO.SysString( "sys_event_nothing" ) );
            this.mPlayController.ShowActionPopup( actions, this, "GetItem" );
        }else if( _tag == "GetItem" ){
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                this.mInfoController.AddItemCount( "item_1_1_room4_key", "1" );
                this.mInfoController.SetStringData( "Get_item_1_1_room4_key", "Y" );
            }

        }else if( _tag == "Pr_Plants_FadeOut" ){
            // mSmallObj is hidden and mDefaultObj shown while the cover is down, then the cover is
            // lifted with tag "Not".
            this.mSmallObj.SetActive( false );
            this.mDefaultObj.SetActive( true );
            this.mPlayController.DisableBlackCoverUnderUI( this, "Not" );
        }else if( _tag == "Pr_Plants_Arm" ){
            this.mPlayController.ShowCenterMessageSingle( LO.String( "text_1_1_16" ), this, "Pr_Plants_Arm_1" );
        }else if( _tag == "Pr_Plants_Arm_1" ){
            this.mPlayController.DisableBlackCoverUnderUI( this, "Pr_Plants_Arm_2" );
        }else if( _tag == "Pr_Plants_Arm_2" ){
            this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_17" ), this, "Pr_Plants_Arm_3" );
        }else if( _tag == "Pr_Plants_Arm_3" ){
            this.mPlayController.ShowCharacterMessagePopup( LO.String( "text_1_1_18" ), "ui_gameplay_priscilla2_basic", this, "Not" );

            // Both rewards and their Get flags are granted together. item_1_5_ugly_arm is the item
            // csTileMap_1_2_Statue accepts from "Demian".
            this.mInfoController.AddItemCount( "item_1_5_ugly_arm", "1" );
            this.mInfoController.SetStringData( "Get_item_1_5_ugly_arm", "Y" );

            this.mInfoController.AddItemCount( "item_1_1_dollhead", "1" );
            this.mInfoController.SetStringData( "Get_item_1_1_dollhead", "Y" );
        }
    }
}
