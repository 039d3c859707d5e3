/*
 * Plays a sound chosen by mState: empty gives the memo effect, "Frame" the frame effect, and any
 * other value none. It then shows sprite mSpriteName from atlas mAtlasName. Showing "ui_play_im11"
 * also records "Album_Image_11" as "Y" in csPlayerSecure.
 */
using System.Collections.Generic;

public class csTielEVent_1_4_ShowImage : csEventObjectBase {

    public string mAtlasName = string.Empty;
    public string mSpriteName = string.Empty;
    public string mState = string.Empty;

    public override void Listener( string _tag = "", Dictionary< string, string > _info = null ){
        base.Listener( _tag, _info );

        if ( _tag == "ACTION" ){
            if ( this.mState == string.Empty ){
                csBGMManager.PlayEffect( "sound_1_71_memo" );
            }else if( this.mState == "Frame" ){
                csBGMManager.PlayEffect( "sound_1_31_frame" );
            }

            this.mPlayController.ShowImage( this.mAtlasName, this.mSpriteName );
            if ( this.mSpriteName == "ui_play_im11" ){
                csPlayerSecure.GetInstance().SetString( "Album_Image_11", "Y" );    
            }
        }
    }
}
