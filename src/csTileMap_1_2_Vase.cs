/*
 * Vase tile that lets "Demian" pick up the empty vase once. ACTION plays a sound and offers the
 * vase only while "Get_item_1_2_empty_vase" is not "Y". GetItem on choice "0" hides mVaseObj, sets
 * the flag and adds one empty vase, which csTileEvent_1_1_Water fills. "Priscilla" only gets a
 * message.
 */
using System;
using System.Collections.Generic;

public class csTileMap_1_2_Vase : csEventObjectBase {

    public UnityEngine.GameObject mVaseObj;

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){

            if ( mCharType == "Demian" ){
                string item_1_2_empty_vase = this.mInfoController.GetStringData( "Get_item_1_2_empty_vase" );
                if ( item_1_2_empty_vase != "Y" ){
                    csBGMManager.PlayEffect( "sound_1_67_vase" );
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_2_4" ), this, "AskGet" );
                }    
            }else if( this.mCharType == "Priscilla" ) {
                this.mPlayController.ShowMessagePopup( LO.String( "text_1_4_1" ), this, "Not" );
            }
                
        }else if( _tag == "AskGet" ){
            // Guarded again, so the offer opens only for "Demian" whenever this tag arrives.
            if ( mCharType == "Demian" ){
                List< string > actions = new List< string >();
                actions.Add( LO.SysString( "sys_event_item_get" ) );
                actions.Add( LO.SysString( "sys_event_nothing" ) );
                this.mPlayController.ShowActionPopup( actions, this, "GetItem" );    
            }
        }else if( _tag == "GetItem" ){
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                this.mVaseObj.SetActive( false );
                this.mInfoController.SetStringData( "Get_item_1_2_empty_vase", "Y" );
                this.mInfoController.AddItemCount( "item_1_2_empty_vase", "1" );
            }
        }
    }
}
