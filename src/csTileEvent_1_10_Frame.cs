/*
 * Handles a frame tile as a chain of popups. Each popup gets this object and the tag of the next
 * step, and the matching branch of Listener continues from there. Until
 * "Use_item_3_2_girl_picture" is "Y", the chain offers reading, which grants the corridor key
 * once. After that it offers the scissors once. The "Get_..." flags in mInfoController decide
 * which branch runs, so setting each flag together with its item count stops the offer from
 * repeating.
 */
using System;
using System.Collections.Generic;

public class csTileEvent_1_10_Frame : csEventObjectBase {

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            csBGMManager.PlayEffect( "sound_1_31_frame" );

            string item_3_2_girl_picture = this.mInfoController.GetStringData( "Use_item_3_2_girl_picture" );
            if ( item_3_2_girl_picture != "Y" ){
                this.mPlayController.ShowMessagePopup( LO.String( "text_1_10_4" ), this, "AskRead" );
            }else{
                string item_1_10_scissors = this.mInfoController.GetStringData( "Get_item_1_10_scissors" );
                if ( item_1_10_scissors != "Y" ){
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_10_10" ), this, "AskGet" );
                }else{
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_10_11" ), this, "Not" );
                }
            }
        }else if( _tag == "AskRead" ){
            List< string > actions = new List< string >();
            actions.Add( LO.SysString( "sys_event_read" ) );
            actions.Add( LO.SysString( "sys_event_nothing" ) );
            this.mPlayController.ShowActionPopup( actions, this, "ReadMsg" );
        }else if( _tag == "ReadMsg" ){
            // _info must carry a "RESULT" entry or the indexer throws. Only "0", the first listed
            // action (read), continues; any other choice ends the exchange.
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                string item_1_10_1floor_corridor_key = this.mInfoController.GetStringData( "Get_item_1_10_1floor_corridor_key" );
                // The same message is shown either way and only the follow-up tag differs, so the
                // key is granted through NextMsg only the first time.
                if ( item_1_10_1floor_corridor_key != "Y" ){
                    this.mPlayController.ShowCenterMessageSingle( LO.String( "text_1_10_5" ), this, "NextMsg" );    
                }else{
                    this.mPlayController.ShowCenterMessageSingle( LO.String( "text_1_10_5" ), this, "Not" );
                }
            }

        }else if( _tag == "NextMsg" ){
            this.mPlayController.ShowMessagePopup( LO.String( "text_1_10_6" ), this, "Not" );
            // The key count and its flag are updated in this same call, right after the popup is
            // requested.
            this.mInfoController.AddItemCount( "item_1_10_1floor_corridor_key", "1" );
            this.mInfoController.SetStringData( "Get_item_1_10_1floor_corridor_key", "Y" );
        }else if( _tag == "AskGet" ){
            List< string > actions = new List< string >();
            actions.Add( LO.SysString( "sys_event_item_get" ) );
            actions.Add( LO.SysString( "sys_event_nothing" ) );
            this.mPlayController.ShowActionPopup( actions, this, "GetItem" );
        }else if( _tag == "GetItem" ){
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                this.mInfoController.AddItemCount( "item_1_10_scissors", "1" );
                this.mInfoController.SetStringData( "Get_item_1_10_scissors", "Y" );
            }
        }
    }
}
