/*
 * Statue tile with separate paths per mCharType. "Demian" without the rusty sword is warned and
 * offered a grab that ends in the attack animation and CharacterDie. Giving "Demian"'s statue the
 * ugly arm from csTileEvent_1_1_Plants swaps the arm for the rusty sword. "Priscilla" is only
 * warned about the arm, but using the rusty sword starts a scripted scene under the black cover
 * that ends by granting "item_1_2_dollhead_arm". The keypad is disabled for the whole scene and
 * re-enabled only in its last step, "Pr_Anim_3".
 */
using System;
using System.Collections.Generic;

public class csTileMap_1_2_Statue : csEventObjectBase {

    public UnityEngine.GameObject mRedBgObj;
    public UnityEngine.Animator mAnim;

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            if ( mCharType == "Demian" ){
                string item_1_2_rusty_sword = this.mInfoController.GetStringData( "Get_item_1_2_rusty_sword" );
                if ( item_1_2_rusty_sword != "Y" ){
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_2_1" ), this, "AskGetDie" );
                }else{
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_2_7" ), this, "Not" );
                }
            }else if( this.mCharType == "Priscilla" ) {
                string item_1_2_dollhead_arm = this.mInfoController.GetStringData( "Get_item_1_2_dollhead_arm" );
                if ( item_1_2_dollhead_arm != "Y" ){
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_2_8" ), this, "Pr_AskGet" );
                }else{
                    this.mPlayController.ShowCenterMessageSingle( LO.String( "text_1_2_15" ), this, "Not" );
                }
            }
        
        }else if( _tag == "AskGetDie" ){
            List< string > actions = new List< string >();
            actions.Add( LO.SysString( "sys_event_item_get" ) );
            actions.Add( LO.SysString( "sys_event_nothing" ) );
            this.mPlayController.ShowActionPopup( actions, this, "GetItemDie" );
        }else if( _tag == "GetItemDie" ){
            // Only "0", the first action, leads on to the death message.
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                this.mPlayController.ShowMessagePopup( LO.String( "text_1_2_2" ), this, "CharDie" );
            }
            
        }else if( _tag == "CharDie" ){
            csBGMManager.PlayEffect( "sound_0_61_350069_SOUNDDOGS_sw" );
            // mAnim and mRedBgObj must be assigned. The attack trigger and red background are set
            // before CharacterDie is requested with "Default" and 0.5.
            this.mAnim.SetTrigger( "Attack" );
            this.mRedBgObj.SetActive( true );
            this.mCharController.CharacterDie( "Default", 0.5f );
        }else if( _tag == "ITEMUSE" ){

            if ( mCharType == "Demian" ){
                string item = _info[ "ITEM" ];
                if ( item == "item_1_5_ugly_arm" ){
                    
                    List< string > msgList = new List< string >();
                    msgList.Add( LO.String( "text_1_2_5" ) );
                    msgList.Add( LO.String( "text_1_2_6" ) );
                    // The two lines close with "GetItem", which completes the trade without any
                    // RESULT check, since no action popup comes before it.
                    this.mPlayController.ShowUserMessagePopup( msgList, this, "GetItem" );

                    csBGMManager.PlayEffect( "sound_1_11_cartoon_laugh" );
                }
            }else if( mCharType == "Priscilla" ){
                string item = _info[ "ITEM" ];
                if ( item == "item_1_2_rusty_sword" ){
                    

                    csBGMManager.PlayEffect( "sound_1_14_abyssmal_slashkut" );

                    // The keypad stays disabled and hidden until "Pr_Anim_3", so every link of the
                    // Pr_ chain must run for input to return.
                    this.mPlayController.SettingEnableKeyPad( false );
                    this.mPlayController.HideKeyPad();

                    // The sword is spent at once, before the scene plays.
                    this.mInfoController.SubItemCount( "item_1_2_rusty_sword", "1" );

                    this.mPlayController.ShowCharacterMessagePopup( LO.String( "text_1_2_10" ), "ui_gameplay_priscilla2_spooky", this, "Pr_FadeOut" );

                }
            }

        }else if( _tag == "GetItem" ){
            // Sets the "Empty" trigger on mAnim, then consumes one ugly arm and adds the sword
            // with its Get flag. The flag makes later ACTIONs skip the deadly offer.
            this.mAnim.SetTrigger( "Empty" );

            this.mInfoController.SubItemCount( "item_1_5_ugly_arm", "1" );
            this.mInfoController.AddItemCount( "item_1_2_rusty_sword", "1" );
            this.mInfoController.SetStringData( "Get_item_1_2_rusty_sword", "Y" );
        }else if( _tag == "Pr_AskGet" ){
            List< string > actions = new List< string >();
            actions.Add( LO.SysString( "sys_event_item_get" ) );
            actions.Add( LO.SysString( "sys_event_nothing" ) );
            this.mPlayController.ShowActionPopup( actions, this, "NoGet" );
        }else if( _tag == "NoGet" ){
            // Choosing "0" only shows a further message. No item or flag changes on this path, so
            // the arm can only come from the sword scene.
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                this.mPlayController.ShowMessagePopup( LO.String( "text_1_2_9" ), this, "Not" );
            }

        }else if( _tag == "Pr_FadeOut" ){
            this.mPlayController.EnableBlackCoverUnderUI( this, "Pr_CenterMsg" );
        }else if( _tag == "Pr_CenterMsg" ){
            csBGMManager.PlayEffect( "sound_1_18_hurt_man2" );
            this.mPlayController.ShowCenterMessageSingle( LO.String( "text_1_2_12" ), this, "Pr_Msg" );
        }else if( _tag == "Pr_Msg" ){
            this.mPlayController.ShowMessagePopup( LO.String( "text_1_2_11" ), this, "Pr_FadeIn" );
        }else if( _tag == "Pr_FadeIn" ){
            // Resets mAnim to "Default" while the cover is still down, then lifts the cover.
            this.mAnim.SetTrigger( "Default" );
            this.mPlayController.DisableBlackCoverUnderUI( this, "Pr_Anim_1" );
        }else if( _tag == "Pr_Anim_1" ){
            this.mPlayController.ShowCharacterMessagePopup( LO.String( "text_1_2_13" ), "ui_gameplay_priscilla2_basic",  this, "Pr_Anim_2" );
        }else if( _tag == "Pr_Anim_2" ){
            this.mPlayController.ShowMessagePopup( LO.String( "text_1_2_14" ), this, "Pr_Anim_3" );
        }else if( _tag == "Pr_Anim_3" ){
            // Restores the keypad disabled at the sword use and grants the doll-head arm that
            // csTileEvent_1_1_Plants accepts from "Priscilla".
            this.mPlayController.SettingEnableKeyPad( true );
            this.mPlayController.ShowKeyPad();
            this.mInfoController.AddItemCount( "item_1_2_dollhead_arm", "1" );
            this.mInfoController.SetStringData( "Get_item_1_2_dollhead_arm", "Y" );
        }
    }
}
