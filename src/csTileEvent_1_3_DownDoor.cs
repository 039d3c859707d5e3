/*
 * Lower door tile that only speaks. ACTION shows the same text with a portrait chosen by
 * mCharType, and for "Demian" also by the "Map_3_3_Animation_Second" flag. Using
 * "item_0_0_magiclens" hands control to mEndingController with "Demian_Ending_5", whatever
 * mCharType is.
 */
using System;
using System.Collections.Generic;

public class csTileEvent_1_3_DownDoor : csEventObjectBase {

    

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            if ( mCharType == "Demian" ){
                string map_3_3_animation_second = this.mInfoController.GetStringData( "Map_3_3_Animation_Second" );
                // Any value other than "Y" picks the first portrait.
                if ( map_3_3_animation_second != "Y" ){
                    this.mPlayController.ShowCharacterMessagePopup( LO.String( "text_1_3_1" ), "ui_gameplay_demian1_upset", this, "Not" );
                }else{
                    this.mPlayController.ShowCharacterMessagePopup( LO.String( "text_1_3_1" ), "ui_gameplay_demian2_upset", this, "Not" );
                }    
            }else if( this.mCharType == "Priscilla" ) {
                this.mPlayController.ShowCharacterMessagePopup( LO.String( "text_1_3_1" ), "ui_gameplay_priscilla2_basic", this, "Not" );
            }
            
        }else if( _tag == "ITEMUSE" ){
            string item = _info[ "ITEM" ];
            if ( item == "item_0_0_magiclens" ){

                this.mPlayController.mEndingController.Listener( "Demian_Ending_5" );
            }
        }
    }
}
