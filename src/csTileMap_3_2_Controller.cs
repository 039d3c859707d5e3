using UnityEngine;
using System.Collections.Generic;

//3_2(DT2) 맵 타일 스크립트
public class csTileMap_3_2_Controller : csEventTileMapBase {
	//3_2 맵 진입 후 아이템 소지여부에 따라서 교체할 오브젝트들
	public GameObject mPictureObj = null;	//3_2 맵 진입 시 아이템 사용여부에 따라서 교체시켜줄 소녀그림
	public GameObject mShowCardObj = null;	//3_2 맵 진입 시 아이템 사용여부에 따라서 교체시켜줄 카드 오브젝트
	public GameObject mHideCardObj = null;	//3_2 맵 진입 시 아이템 사용여부에 따라서 교체시켜줄 리본 복제품
	public GameObject mShowBedObj = null;	//3_2 맵 진입 시 아이템 사용여부에 따라서 교체시켜줄 침대 복제품
	public GameObject mHideBedObj = null;	//3_2 맵 진입 시 아이템 사용여부에 따라서 교체시켜줄 오리지널 침대
	public List<GameObject> mPyramidObj = new List<GameObject>();	//Demian, Priscilla 타입에 따라서 보게 될 경로 오브젝트

	public csItemHaveEvent mTile_11_3_Event = null;
	public List<csEventInfoMessage> mChange_Pr_InfoMsg = new List<csEventInfoMessage>();		//Priscilla 타입일 때 대사 정보 바꿈용

	public List<csTileInfo> mBedTileInfo = new List<csTileInfo>();	//침대 근거리 내 타일 정보 변경시켜서 진행 가능한 타일로 변경

	//custom start
	public override void CustomStart() {
		if ( mCharType == "Demian" ) {
			csBGMManager.PlayBGM( "BGS_floor3_yewbic_ambience07_internal" );

			//조커 사용 정보
			string _st_joker = mInfoController.GetStringData( "Use_item_3_5_joker" );

			//3_3 맵 연출 열람 정보
			string _st_anim = mInfoController.GetStringData( "Map_3_3_Animation" );

			if ( _st_joker == "Y") {
				mShowCardObj.SetActive( true );
				mHideCardObj.SetActive( false );
			}

			//연출을 봤다는 정보가 Y가 뜨면 침대를 교체시켜줌
			if ( _st_anim == "Y" ) {
				//숨김 침대
				mPyramidObj[ 1 ].SetActive( false );

				//소녀 그림 숨김
				mPictureObj.SetActive( false );

				//newBed 켜주기
				mShowBedObj.SetActive( true );
				mHideBedObj.SetActive( false );

				//newBed에 대한 타일 정보 변경
				int i;
				for ( i = 0 ; i < this.mBedTileInfo.Count; ++i ) {
					mBedTileInfo[ i ].mEnableMove = true;
					mBedTileInfo[ i ].mHaveEvent = false;
				}

				//이력에 따라서 갈 수 있는 루프 활성
				string _st_jack_piece = mInfoController.GetStringData( "Use_item_3_1_jack_piece" );
				if ( _st_jack_piece != "Y" ) {
					mPyramidObj[ 0 ].SetActive( true );
				}else{
					mPyramidObj[ 2 ].SetActive( true );
				}
			}
		} else if ( mCharType == "Priscilla" ) {
			//3층 BGM
			csBGMManager.PlayBGM( "BGM_floor_3" );

			//마법의 돌을 가졌다면 (11,3) 타일 잠금 해제
			string _st_stone = mInfoController.GetStringData( "Get_item_1_5_magic_stone" );
			if ( _st_stone == "Y" ) {
				mTile_11_3_Event.mEventState = "UNLOCK";
			}

			//소녀 그림을 이미 주웠는지 체크
			string _st_get_pict = mInfoController.GetStringData( "Get_item_3_2_girl_picture" );
			if ( _st_get_pict == "Y") {
				//없앰
				this.mPictureObj.SetActive( false );
			}


			//프리실라의 경우 진입시부터 바뀐 상태
			mPyramidObj[ 1 ].SetActive( false );

				//newBed 켜주기
				mShowBedObj.SetActive( true );
				mHideBedObj.SetActive( false );

				//리본, 카드키 등 변경
				mShowCardObj.SetActive( true );
				mHideCardObj.SetActive( false );

				//newBed에 대한 타일 정보 변경
				int i;
				for ( i = 0 ; i < this.mBedTileInfo.Count; ++i ) {
					mBedTileInfo[ i ].mEnableMove = true;
					mBedTileInfo[ i ].mHaveEvent = false;
				}

				//루프 활성
					mPyramidObj[ 2 ].SetActive( true );

				//시스템 안내 메시지 Pr 타입에 대한 대사만 변경
				mChange_Pr_InfoMsg[ 0 ].mMessage = "text_3_2_15";
				mChange_Pr_InfoMsg[ 1 ].mMessage = "text_3_2_16";
		}
	}
}
