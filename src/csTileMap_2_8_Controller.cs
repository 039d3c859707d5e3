using UnityEngine;
using System.Collections.Generic;

//2_8(LT1) 맵 타일 스크립트
public class csTileMap_2_8_Controller : csEventTileMapBase {
	//오브젝트 연결
	public GameObject mShowScoreObj = null;
	public GameObject mHideScoreObj = null;

	public csItemHaveEvent mTile_8_11_Event = null;

	public GameObject mShowBucketObj = null;
	public GameObject mHideBucketObj = null;

	public GameObject mShowCrackObj = null;	//금간 거울에 표시해줄 오브젝트

	public List<csTileInfo> mBucketInfo = new List<csTileInfo>();

	//custom start
	public override void CustomStart() {
		//악보 아이템의 소지여부
		string _st_score = mInfoController.GetStringData( "Get_item_2_8_score" );
		//인형 몸통 상태, Y이면 양동이 표시
		string _st_doll = mInfoController.GetStringData( "Get_item_2_10_doll_body" );
		//금이 간 거울에 표시해줄 W거울 조각을 얻은 여부, Y라면 표시해줄 오브젝트 표시함
		string _st_mirror = mInfoController.GetStringData( "Get_item_2_8_mirror_W" );

		csBGMManager.PlayBGM( "BGM_floor_2" );



		//(LT1) 금이간 거울 조각을 얻었다면 여기서도 조각이 연출되어야하기 때문에
		if ( _st_mirror == "Y" ) {
			this.Listener( "Whisper", null );

			//작은 관 거울에 표시해 줄 오브젝트, 키기
			mShowCrackObj.SetActive( true );
		}



		//악보를 소지했다면 악보 표시대 교체 및 (8,11) 타일 잠금 해제
		if ( _st_score == "Y" ) {
			//악보 표시대 오브젝트 조작
			mShowScoreObj.SetActive( true );
			mHideScoreObj.SetActive( false );

			mTile_8_11_Event.mEventState = "UNLOCK";
		}

		if ( _st_doll == "Y" ) {
			//양동이 오브젝트 켜기
			mShowBucketObj.SetActive( true );
			mHideBucketObj.SetActive( false );

			//양동이가 놓여있는 타일 정보 변경 및 갱신 _ 캐릭터 이동 제어
			mBucketInfo[0].mHaveEvent = false;
			mBucketInfo[0].mEnableMove = true;

			mBucketInfo[1].mHaveEvent = false;
			mBucketInfo[1].mEnableMove = true;

			mBucketInfo[2].mHaveEvent = true;
			mBucketInfo[2].mEnableMove = false;

			mBucketInfo[3].mHaveEvent = true;
			mBucketInfo[3].mEnableMove = false;
		}
	}

	//리스너
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		base.Listener( _tag, _info );

		if ( _tag == "Whisper" ) {		//위스퍼 재생
			//이미 재생중이라면 함수 내부에서 걸러줌
			csBGMManager.PlayEffect( "sound_0_100_whisper_loop" );
		} else if ( _tag == "RemoveDoneListener" ) {
			//다른 맵 갔을 때 위스퍼 계속나면 곤란하니 강제 중지
			csBGMManager.StopEffect( "sound_0_100_whisper_loop" );
		}
	}
}
