/*
 * Wardrobe tile that hides a puzzle piece behind mHideObj. For "Demian", using the rusty sword
 * spends it, sets "Use_item_1_2_rusty_sword" and hides mHideObj. It then shows two lines before
 * the AskGet/GetItem offer of "item_1_1_puzzle3". Once the sword is used, each touch re-offers the
 * piece until it is taken. "Priscilla" only gets the closed message.
 */
using System;
using System.Collections.Generic;

public class csTileEvent_1_1_Wardrobe : csEventObjectBase {

    public UnityEngine.GameObject mHideObj;

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            csBGMManager.PlayEffect( "sound_1_66_wardrobe_close" );

            if ( mCharType == "Demian" ){
                string item_1_2_rusty_sword = this.mInfoController.GetStringData( "Use_item_1_2_rusty_sword" );
                if ( item_1_2_rusty_sword == "Y" ){
                    string item_1_1_puzzle3 = this.mInfoController.GetStringData( "Get_item_1_1_puzzle3" );
                    if ( item_1_1_puzzle3 != "Y" ){
                        // A direct call, not a popup callback, so the offer appears at once and
                        // base.Listener runs again with "AskGet".
                        Listener( "AskGet" );
                    }else{
                        this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_9" ), this, "Not" );
                    }
                }else{
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_2" ), this, "Not" );
                }
            }else if( this.mCharType == "Priscilla" ) { 
                this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_2" ), this, "Not" );
            }


        }else if( _tag == "ITEMUSE" ){
            string item = _info[ "ITEM" ];
            // The sword is only taken for "Demian"; for other characters it stays in the inventory
            // and nothing happens.
            if ( item == "item_1_2_rusty_sword" ){
                if ( this.mCharType == "Demian" ){
                    csBGMManager.PlayEffect( "sound_1_15_taira_komori_cutting_cabbage" );

                    List< string > actions = new List< string >();
                    actions.Add( LO.String( "text_1_1_8" ) );
                    actions.Add( LO.String( "text_1_1_10" ) );
                    // The sword is spent and the flag set in the same call that opens the two-line
                    // popup, so a later ACTION finds it used even if the offer is declined.
                    this.mPlayController.ShowUserMessagePopup( actions, this, "AskGet" );
                    this.mInfoController.SubItemCount( "item_1_2_rusty_sword", "1" );
                    this.mInfoController.SetStringData( "Use_item_1_2_rusty_sword", "Y" );
                    this.mHideObj.SetActive( false );
                }
            }        
        }else if( _tag == "AskGet" ){
            List< string > actions = new List< string >();
            actions.Add( LO.SysString( "sys_event_item_get" ) );
            actions.Add( LO.SysString( "sys_event_nothing" ) );
            this.mPlayController.ShowActionPopup( actions, this, "GetItem" );
        }else if( _tag == "GetItem" ){
            // Only "0" grants the piece and sets its flag. A decline leaves the flag unset, so the
            // next ACTION offers the piece again.
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                this.mInfoController.AddItemCount( "item_1_1_puzzle3", "1" );
                this.mInfoController.SetStringData( "Get_item_1_1_puzzle3", "Y" );
            }
        }
    }
}
