/*
 * Entering this map the first time re-enables saving and sets Map_1_Doll_Monster_Stop, which map
 * 1_10 checks before spawning its doll; the music depends on the character type.
 */
using UnityEngine;

public class csTileMap_1_11_Controller : csEventTileMapBase {
	
	public override void CustomStart(){
		
		string _dollMonsterStop = mInfoController.GetStringData("Map_1_Doll_Monster_Stop");
			
		if(_dollMonsterStop != "Y"){
			
			mPlayController.mSaveState = true;
			
			mInfoController.SetStringData("Map_1_Doll_Monster_Stop", "Y");
			
		}
		
		if(mCharType == "Demian"){
									
			csBGMManager.PlayBGM("BGS_floor1_recorder1_dmmmmdmddmmm");
			
		}else if(mCharType == "Priscilla"){
			
			csBGMManager.PlayBGM("BGM_floor_1");
			
		}		
		
	}
}
