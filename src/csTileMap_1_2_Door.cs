/*
 * Door locked until "item_1_5_2floor_key" is used on it, for any mCharType. While the Use flag is
 * not "Y", ACTION plays the locked sound and a system message. Using the key spends it, sets the
 * flag and changes the sibling csItemHaveEvent's mEventType to "DOOR", after which this ACTION
 * stays silent.
 */
using System.Collections.Generic;

public class csTileMap_1_2_Door : csEventObjectBase {

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            string item_1_5_2floor_key = this.mInfoController.GetStringData( "Use_item_1_5_2floor_key" );
            if ( item_1_5_2floor_key != "Y" ){
                csBGMManager.PlayEffect( "sound_0_19_door_lock_already" );
                this.mPlayController.ShowMessagePopup( LO.SysString( "sys_event_close1" ), this, "Not" );
            }            

        }else if( _tag == "ITEMUSE" ){
            string item = _info[ "ITEM" ];
            if ( item == "item_1_5_2floor_key" ){
                csBGMManager.PlayEffect( "sound_0_17_door_lock_open" );

                csItemHaveEvent itemEvent = this.gameObject.GetComponent< csItemHaveEvent >();
                itemEvent.mEventType = "DOOR";
                this.mInfoController.SubItemCount( "item_1_5_2floor_key", "1" );
                this.mInfoController.SetStringData( "Use_item_1_5_2floor_key", "Y" );
            }  
        }
    }
}
