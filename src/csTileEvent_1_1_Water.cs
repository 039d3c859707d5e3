/*
 * Holy water tile. Touching it only plays a drip sound and a message. Using "item_1_2_empty_vase"
 * swaps one empty vase for one "item_1_1_holywater_vase" and sets both flags; the filled vase is
 * the item csTileEvent_1_3_Flower accepts.
 */
using System;
using System.Collections.Generic;

public class csTileEvent_1_1_Water : csEventObjectBase {

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            csBGMManager.PlayEffect( "sound_1_12_quistard_waterdrop" );

            this.mPlayController.ShowMessagePopup( LO.String( "text_1_1_12" ), this, "Not" );

        }else if( _tag == "ITEMUSE" ){
            string item = _info[ "ITEM" ];
            if ( item == "item_1_2_empty_vase" ){
                csBGMManager.PlayEffect( "sound_3_44_honey_get" );

                this.mInfoController.SubItemCount( "item_1_2_empty_vase", "1" );
                this.mInfoController.SetStringData( "Use_item_1_2_empty_vase", "Y" );

                this.mInfoController.AddItemCount( "item_1_1_holywater_vase", "1" );
                this.mInfoController.SetStringData( "Get_item_1_1_holywater_vase", "Y" );

            }
        }
    }
}
