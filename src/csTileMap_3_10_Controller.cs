using UnityEngine;

//3_10(Exit) 맵 타일 스크립트
public class csTileMap_3_10_Controller : csEventTileMapBase {
	//custom start
	public override void CustomStart() {
		//카메라 시야 변경
		mPlayController.mPlayerCamera.GetComponent<csCameraTracking>().ChangeTarget( mCharController.gameObject, 20, null, null );

		//블랙커버 꺼버림
		mPlayController.DisableBlackCoverUnderUI();

		//3층 BGM
		csBGMManager.PlayBGM( "BGM_floor_3" );
	}
}
