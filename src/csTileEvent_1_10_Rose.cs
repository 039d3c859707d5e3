/*
 * Glass rose display. Touching it plays a clink and a message only until the blood rose is taken.
 * Using "item_1_9_glass_key" on it breaks the glass: this hides mHideObj, spends one glass key,
 * grants one blood rose and sets both flags, after which ACTION shows nothing.
 */
using System;
using System.Collections.Generic;

public class csTileEvent_1_10_Rose : csEventObjectBase {

    public UnityEngine.GameObject mHideObj;

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
         

            string item_1_10_blood_rose = this.mInfoController.GetStringData( "Get_item_1_10_blood_rose" );
            if ( item_1_10_blood_rose != "Y" ){
                csBGMManager.PlayEffect( "sound_1_57_glass_clicks" );
                this.mPlayController.ShowMessagePopup( LO.String( "text_1_10_8" ), this, "Not" );
            }
        }else if( _tag == "ITEMUSE" ){
            string item = _info[ "ITEM" ];
            if ( item == "item_1_9_glass_key" ){
                csBGMManager.PlayEffect( "sound_1_55_glass_break" );

                // mHideObj must be assigned in the scene, otherwise this call throws before any
                // item count changes.
                this.mHideObj.SetActive( false );
                this.mInfoController.SubItemCount( "item_1_9_glass_key", "1" );
                this.mInfoController.SetStringData( "Use_item_1_9_glass_key", "Y" );

                this.mInfoController.AddItemCount( "item_1_10_blood_rose", "1" );
                this.mInfoController.SetStringData( "Get_item_1_10_blood_rose", "Y" );

                this.mPlayController.ShowMessagePopup( LO.String( "text_1_10_1" ), this, "Not" );
            }
        }
    }
}
