/*
 * Glass cabinet tile that, on ACTION, plays its cabinet sound and shows one fixed message closing
 * with the "Not" tag.
 */
using System;
using System.Collections.Generic;

public class csTileEvent_1_10_ShowCase : csEventObjectBase {

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            csBGMManager.PlayEffect( "sound_1_65_glass_cabinet" );

            this.mPlayController.ShowMessagePopup( LO.String( "text_1_10_2" ), this, "Not" );
        } 
    }
}
