using UnityEngine;
using System.Collections.Generic;

//3_3(DT3) 맵 타일 스크립트
public class csTileMap_3_3_Controller : csEventTileMapBase {
	//거울 깨진 조각 이미지 오브젝트
	public GameObject mBrokenMirrorObj = null;
	//피 묻은 타일 오브젝트
	public GameObject mBloodObj = null;
	//이벤트 나오기 전 보이는 오브젝트
	public GameObject mHideObj = null;
	//이벤트 나온 직후 보이는 오브젝트
	public GameObject mShowObj = null;

	//퍼즐판의 기물
	//원본 피라미드 기물
	public GameObject mEmptyPyramidObj = null;
	//왕 기물(하트)
	public GameObject mLightPyramidObj = null;
	//숨겨지는 기물
	public GameObject mHidePyramidObj = null;

	public csItemHaveEvent mTile_3_8_Event = null;

	//새로 개척되는 웨이포인트 정보 조작
	public List<csTileInfo> mMoveTile = new List<csTileInfo>();
	public List<csTileInfo> mNoMoveTile = new List<csTileInfo>();

	//custom start
	public override void CustomStart() {
		if ( mCharType == "Demian" ) {
			//3층 BGM
			csBGMManager.PlayBGM( "BGS_floor3_yewbic_ambience07_internal" );



			mPlayController.DisableBlackCoverUnderUI( this, "Not" );



			//정보열기
			string _st_broken_mirror = mInfoController.GetStringData( "BrokenMirrorState" );	//깨진 거울 정보
			string _st_blood = mInfoController.GetStringData( "Map_3_3_BloodEffect" );			//피 묻은 연출 여부
			string _st_anim = mInfoController.GetStringData( "Map_3_3_Animation" );
			string _st_nursery_key = mInfoController.GetStringData( "Use_item_3_2_scale_room_key" );
			string _st_king_ = mInfoController.GetStringData( "Use_item_3_5_king_piece" );

			//깨진 거울 오브젝트 켜기
			if ( _st_broken_mirror == "Y" ) {
				mBrokenMirrorObj.SetActive( true );
			}

			if ( _st_anim == "Y") {
				//퍼즐보드위 오브젝트 배치 교체
				mShowObj.SetActive( true );
				mHideObj.SetActive( false );
				mHidePyramidObj.SetActive( false );

				//왕 하트 오브젝트 배치
				if ( _st_king_ != "Y" ) {
					mEmptyPyramidObj.SetActive( true );
				} else{
					mLightPyramidObj.SetActive( true );
				}

				//새로운 웨이포인트 오브젝트 배치
				int i;
				for ( i = 0; i < mMoveTile.Count; ++i ) {
					mMoveTile[ i ].mEnableMove = true;
					mMoveTile[ i ].mHaveEvent = false;
				}
				int j;
				for ( j = 0; j < mNoMoveTile.Count; ++j ) {
					mNoMoveTile[ j ].mHaveEvent = true;
					mNoMoveTile[ j ].mEnableMove = false;
				}

				Listener( "Map_3_3_Page_12_Animation", null );

				//사슬을 소지한 여부에 따라서 맵 끝 입구 풀어줌
				string _st_chain = mInfoController.GetStringData( "Get_item_2_6_chain" );	//지하1층 사슬
				if ( _st_chain == "Y") {
					string _st_shakelook = mInfoController.GetStringData( "Map_3_3_Animation_Second" );
					if ( _st_shakelook != "Y" ) {
						mTile_3_8_Event.mEventType = "DOOR";
					}
				}
			}else if ( _st_nursery_key == "Y" ) {
				//맵 끝 입구 풀어줌
				mTile_3_8_Event.mEventType = "DOOR";
			}

			if ( _st_blood == "Y" ) {
				//피 묻은 타일 오브젝트 켜기
				mBloodObj.SetActive( true );
			}
		}else if ( mCharType == "Priscilla" ) {
			//3층 BGM
			csBGMManager.PlayBGM( "BGM_floor_3" );

			mBrokenMirrorObj.SetActive( true );

			//퍼즐보드위 오브젝트 배치 교체
			mShowObj.SetActive( true );
			mHideObj.SetActive( false );
			mHidePyramidObj.SetActive( false );

			mLightPyramidObj.SetActive( true );

			//새로운 웨이포인트 오브젝트 배치
			int i;
			for ( i = 0; i < mMoveTile.Count; ++i ) {
				mMoveTile[ i ].mEnableMove = true;
				mMoveTile[ i ].mHaveEvent = false;
			}
			int j;
			for ( j = 0; j < mNoMoveTile.Count; ++j ) {
				mNoMoveTile[ j ].mHaveEvent = true;
				mNoMoveTile[ j ].mEnableMove = false;
			}
		}
	}

	//리스너
	public override void Listener( string _tag = "", Dictionary<string, string> _info = null ) {
		base.Listener( _tag, _info );

		if ( _tag == "TileEvent_BrokenMirror") {
			string _st_mirror_act = mInfoController.GetStringData( "Mirror_Action" );
			if ( _st_mirror_act == "Y" ) {
				//산산조각난 거울 오브젝트를 보여주고
				mBrokenMirrorObj.SetActive( true );

				//이벤트 영구 기록
				mInfoController.SetStringData( "BrokenMirrorState", "Y" );
			}
		}else if ( _tag == "Map_3_3_Page_12_Animation") {
			//최초 진입 연출 사용여부 확인
			string _st_use = mInfoController.GetStringData( "Map_3_3_Page_12_Animation" );
			if ( _st_use != "Y" ) {
				//조작 방지 후 시스템 메시지 출력
				mPlayController.HideKeyPad();
				List<ConversationData> _data = new List<ConversationData>();
				_data.Add( ConversationData.CreateData( LO.SysString( "sys_event_c1" ), "ui_gameplay_demian1_basic" ) );
				_data.Add( ConversationData.CreateData( LO.String( "text_3_3_11" ), "ui_gameplay_demian1_basic" ) );
				mPlayController.ShowCharacterUserMessagePopup( _data, this, "Not" );

				//기록
				mInfoController.SetStringData( "Map_3_3_Page_12_Animation", "Y" );
			}
		}
	}
}
