/*
 * Paired flower tile whose mState decides whether it yields the lighter or the perch. Touching it
 * as "Demian" before that item is taken walks through a confirm, a warning and a grab offer that
 * ends in CharacterDie. Using the holy water vase instead leads through AskGet and GetItem to the
 * item. CheckItem, run after each GetItem, removes one holy water vase once both flowers have
 * yielded, so one vase serves both flowers.
 */
using System;
using System.Collections.Generic;

public class csTileEvent_1_3_Flower : csEventObjectBase {

    /// <summary>
    /// Only "Left" is tested; every other value, empty included, acts as the right flower.
    /// </summary>
    public string mState = string.Empty; //Left, Right
    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){



            csBGMManager.PlayEffect( "sound_3_43_flower_wither" );
            if ( mCharType == "Demian" ){
                if ( this.mState == "Left" ){
                    string item_1_3_lighter = this.mInfoController.GetStringData( "Get_item_1_3_lighter" );
                    if ( item_1_3_lighter != "Y" ){
                        // Both flowers share this warning and the AskConDie chain; only the flag
                        // that is checked differs.
                        this.mPlayController.ShowMessagePopup( LO.String( "text_1_3_2" ), this, "AskConDie" );
                    }else{
                        this.mPlayController.ShowMessagePopup( LO.String( "text_1_4_1" ), this, "Not" );    
                    }

                }else{
                    string item_1_3_perch = this.mInfoController.GetStringData( "Get_item_1_3_perch" );
                    if ( item_1_3_perch != "Y" ){
                        this.mPlayController.ShowMessagePopup( LO.String( "text_1_3_2" ), this, "AskConDie" );    
                    }else{
                        this.mPlayController.ShowMessagePopup( LO.String( "text_1_4_1" ), this, "Not" );
                    }
                }
            }else if( this.mCharType == "Priscilla" ) {
                this.mPlayController.ShowMessagePopup( LO.String( "text_1_5_6" ), this, "Not" );
            }
            
        }else if( _tag == "AskConDie" ){
            UnityEngine.Debug.Log( "AskConDie ===== " );
            List< string > actions = new List< string >();
            actions.Add( LO.SysString( "sys_event_confirmation" ) );
            actions.Add( LO.SysString( "sys_event_nothing" ) );
            // The character dies only if "0", the first action, is chosen here and again in
            // GetItemDie. Declining at either step ends the chain.
            this.mPlayController.ShowActionPopup( actions, this, "ConDie" );

        }else if( _tag == "ConDie" ){
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                this.mPlayController.ShowMessagePopup( LO.String( "text_1_3_3" ), this, "AskGetDie" );
            }

        }else if( _tag == "AskGetDie" ){
            List< string > actions = new List< string >();
            actions.Add( LO.SysString( "sys_event_item_get" ) );
            actions.Add( LO.SysString( "sys_event_nothing" ) );
            this.mPlayController.ShowActionPopup( actions, this, "GetItemDie" );

        }else if( _tag == "GetItemDie" ){
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                
                csBGMManager.PlayEffect( "sound_1_06_sting" );

                this.mPlayController.ShowMessagePopup( LO.String( "text_1_3_4" ), this, "CharDie" );
            }

        }else if( _tag == "CharDie" ){
            this.mCharController.CharacterDie( "Default", 0.5f );

        }else if( _tag == "ITEMUSE" ){
            string item = _info[ "ITEM" ];
            if ( item == "item_1_1_holywater_vase" ){
                csBGMManager.PlayEffect( "sound_3_42_poison" );



                string item_1_3_lighter = this.mInfoController.GetStringData( "Get_item_1_3_lighter" );
                string item_1_3_perch = this.mInfoController.GetStringData( "Get_item_1_3_perch" );
                
                // If this flower's item is already taken, using the vase only plays the sound and
                // keeps the vase.
                if ( mState == "Left" ){
                    if ( item_1_3_lighter != "Y" ){
                        this.mPlayController.ShowMessagePopup( LO.String( "text_1_3_3" ), this, "AskGet" );
                    }

                }else{
                    if ( item_1_3_perch != "Y" ){
                        this.mPlayController.ShowMessagePopup( LO.String( "text_1_3_5" ), this, "AskGet" );
                    }
                }

            }
        }else if( _tag == "AskGet" ){
            List< string > actions = new List< string >();
            actions.Add( LO.SysString( "sys_event_item_get" ) );
            actions.Add( LO.SysString( "sys_event_nothing" ) );
            this.mPlayController.ShowActionPopup( actions, this, "GetItem" );
        }else if( _tag == "GetItem" ){
            string result = _info[ "RESULT" ];
            if ( result == "0" ){
                if ( this.mState == "Left" ){
                    this.mInfoController.AddItemCount( "item_1_3_lighter", "1" );
                    this.mInfoController.SetStringData( "Get_item_1_3_lighter", "Y" );
                }else{
                    this.mInfoController.AddItemCount( "item_1_3_perch", "1" );
                    this.mInfoController.SetStringData( "Get_item_1_3_perch", "Y" );
                }
            }
            // Runs on every GetItem, a decline included. A decline leaves the flag unset, so the
            // vase is removed only when an accepted item completes the pair.
            this.CheckItem();
        }
    }

    /// <summary>
    /// Example: taking the lighter first keeps the vase, because the perch flag is not "Y". Taking
    /// the perch later finds both flags "Y" and subtracts one vase. The method keeps no state of
    /// its own.
    /// </summary>
    private void CheckItem(){
        string item_1_3_lighter = this.mInfoController.GetStringData( "Get_item_1_3_lighter" );
        string item_1_3_perch = this.mInfoController.GetStringData( "Get_item_1_3_perch" );

        if ( item_1_3_lighter == "Y" ){
            if ( item_1_3_perch == "Y" ){
                this.mInfoController.SubItemCount( "item_1_1_holywater_vase", "1" );
            }
        }
    }
}
