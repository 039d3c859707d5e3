/*
 * Upper door, locked until the room 4 key from csTileEvent_1_1_Plants is used on it. Before that,
 * ACTION as "Demian" plays a whisper and a message, then the DemianMsg character line. Other
 * characters, or a used key, get no response. Using the key spends it, sets its Use flag and turns
 * the sibling csItemHaveEvent into a "DOOR" event.
 */
using System;
using System.Collections.Generic;

public class csTileEvent_1_3_UpDoor : csEventObjectBase {

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            if ( mCharType == "Demian" ){
                string item_1_1_room4_key = this.mInfoController.GetStringData( "Use_item_1_1_room4_key" );
                if ( item_1_1_room4_key != "Y" ){    
                    csBGMManager.PlayEffect( "sound_0_100_whisper" );
                    this.mPlayController.ShowMessagePopup( LO.String( "text_1_3_6" ), this, "DemianMsg" );
                }    
            }
        }else if( _tag == "DemianMsg" ){
            this.mPlayController.ShowCharacterMessagePopup( LO.SysString( "sys_event_q2" ), "ui_gameplay_demian1_hate", this, "Not" );
            
        }else if( _tag == "ITEMUSE" ){
            string item = _info[ "ITEM" ];
            if ( item == "item_1_1_room4_key" ){
                csBGMManager.PlayEffect( "sound_0_17_door_lock_open" );

                // The GameObject must carry csItemHaveEvent, otherwise GetComponent gives null and
                // the assignment throws before the key is spent.
                csItemHaveEvent itemEvent = this.gameObject.GetComponent< csItemHaveEvent >();
                itemEvent.mEventType = "DOOR";
                this.mInfoController.SubItemCount( "item_1_1_room4_key", "1" );
                this.mInfoController.SetStringData( "Use_item_1_1_room4_key", "Y" );
            }
        }
    }
}
